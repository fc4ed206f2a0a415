/*
 * Scene-wide holder of shared sprites, serve item prefabs and the drag container, reached through
 * the static Instance. Awake builds the object pools for the topping, drink and food prefabs so
 * that later Spawn calls in the drag handlers have items to hand out.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;
    public ServeItem[] _serveItems;
    public Sprite[] _foodSprites;
    public Sprite[] _toppingSprites;
    public Sprite[] _drinkSprites;
    public Transform _dragContainer;

    public ToppingItem _toppingItem;
    public DrinkItem _drinkItem;
    public FoodItem _foodItem;

    public Sprite[] _stageButtonSprites;
    public Sprite[] _starSprites;
    public Sprite[] _tabsSprites;
    public Sprite[] _toolsSprites;

    public static float upgradeMultiplier = 5;
    public static int maxLevel = 100;

    void Awake()
    {
        // The last instance to wake replaces Instance; there is no duplicate check.
        Instance = this;
        _toppingItem.CreatePool();
        _drinkItem.CreatePool();
        _foodItem.CreatePool();
    }

    void Start()
    {
        
       
    }

    // Update is called once per frame
    void Update()
    {
    }

}

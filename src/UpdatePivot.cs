using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class UpdatePivot : MonoBehaviour
{
    public Transform _pivot;

    
    Vector3 nv;
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        nv = this.transform.position;
        nv.y = _pivot.position.y;
        this.transform.position = nv;

    }
}

/*
 * Each frame, after all Update calls, moves this object to match _pivot's height while keeping its
 * own x and z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class UpdatePivot : MonoBehaviour
{
    public Transform _pivot;

    
    Vector3 newPosition;
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        newPosition = this.transform.position;
        newPosition.y = _pivot.position.y;
        this.transform.position = newPosition;

    }
}

/*
 * Applies the configured order to this object's renderer sorting order when it starts.
 */
using UnityEngine;

public class RenderOrder : MonoBehaviour {
	
	public int order;
    
	void Start () {
	    renderer.sortingOrder = order;
	}
}

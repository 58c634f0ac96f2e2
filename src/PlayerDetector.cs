/*
 * Alerts the parent TerroristAI the first time an object tagged Player enters this trigger.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour 
{

	public TerroristAI _parent;
    // Use this for initialization
    void Start () 
	{
		if (transform.gameObject.GetComponentInParent<TerroristAI>() == true) 
		{
			_parent 			= transform.gameObject.GetComponentInParent<TerroristAI> ();
		}
	}
	void OnTriggerEnter(Collider coll)
	{
		// Does nothing if Start found no parent or the parent is already alerted.
		if (coll.tag == "Player" && _parent != null && _parent.getAlert () == false) 
		{
			_parent.setAlert ();
		}
	}
}

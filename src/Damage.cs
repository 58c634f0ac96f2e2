/*
 * Forwards hits on this body part to the TerroristAI on the root object, passing the part's tag so
 * the receiver knows where it was struck.
 */
using UnityEngine;

public class Damage : MonoBehaviour 
{
	public TerroristAI _parent;

	void Start () 
	{
		if(transform.root.gameObject.GetComponent<TerroristAI>()) //if existing
			_parent = transform.root.gameObject.GetComponent<TerroristAI>(); //set the script
	}

	public void setAlerted()
	{
		_parent.setAlert();
	}
	
	public void ApplyDamage ( float dmg, Vector3 dir) 
	{
		// A Head hit ignores dmg and always sends 120.
		if(gameObject.tag!="Head")
			_parent.ApplyDamage(dmg,dir,gameObject.tag);
		else
			_parent.ApplyDamage(120f,dir,gameObject.tag);
	}
}

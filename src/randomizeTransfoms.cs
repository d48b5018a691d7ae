/*
 * Adds random amounts, once at Start, to the local position, the euler angles and the local scale
 * along the chosen axes. Axes left off get zero, so they keep their values.
 */
using UnityEngine;

public class randomizeTransfoms : MonoBehaviour {
	public float translateMin;
	public float translateMax;
	public bool translateX;
	public bool translateY;
	public bool translateZ;
	public float rotateMin;
	public float rotateMax;
	public bool rotationX;
	public bool rotationY;
	public bool rotationZ;
	
	public float scaleMin;
	public float scaleMax;
	public bool scaleX;
	public bool scaleY;
	public bool scaleZ;
	
	// Use this for initialization
	void Start () {
		
		Vector3 transVector = new Vector3(0,0,0);
		Vector3 rotVector = new Vector3(0,0,0);                                    
		Vector3 scaleVector = new Vector3(0,0,0);                                    
		
		if( translateX== true ){
			// Random.Range with floats can return either bound; each axis draws its own value.
			transVector.x= Random.Range(translateMin, translateMax);
		}
		if( translateY== true ){
			transVector.y= Random.Range(translateMin, translateMax);
		}
		if( translateZ== true ){
			transVector.z= Random.Range(translateMin, translateMax);
		}
		
		if(rotationX == true){
			rotVector.x = Random.Range(rotateMin, rotateMax);	
		}
		if(rotationY == true){
			rotVector.y = Random.Range(rotateMin, rotateMax);	
		}
		if(rotationZ == true){
			rotVector.z = Random.Range(rotateMin, rotateMax);	
		}
		
		// Scale is offset, not multiplied: scaleMin -0.2 and scaleMax 0.2 turn a scale of 1 into a
		// value from 0.8 to 1.2.
		if(scaleX == true){
			scaleVector.x = Random.Range(scaleMin, scaleMax);	
		}
		if(scaleY == true){
			scaleVector.y = Random.Range(scaleMin, scaleMax);	
		}
		if(scaleZ == true){
			scaleVector.z = Random.Range(scaleMin, scaleMax);	
		}
		
		gameObject.transform.localPosition += transVector;
		// The rotation is added to world euler angles, while position and scale use local values.
		gameObject.transform.eulerAngles += rotVector;
		gameObject.transform.localScale += scaleVector;		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

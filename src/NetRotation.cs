using UnityEngine;

public class NetRotation : MonoBehaviour {

   public GameObject NetArmPulleyBase;
   Vector3 EulerAngle;

	// Use this for initialization
	void Start () {

      // Keeps the starting angles with y at zero; Update writes them back every frame, so the
      // pulley base never turns.
      EulerAngle = NetArmPulleyBase.transform.eulerAngles;
      EulerAngle.y = 0f;
      
   }
	
	// Update is called once per frame
	void Update () {

      NetArmPulleyBase.transform.eulerAngles = EulerAngle;
      

   }
}

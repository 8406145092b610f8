using UnityEngine;


//포즈화면내의 기즈모를 제어하는 클래스
//tips 화면용 아님
public class PoserAxisGuideController : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {


	}
}

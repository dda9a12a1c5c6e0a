using UnityEngine;

public class MusicManager : MonoBehaviour {


	/// <summary>
	/// In Start, so it takes effect only once this component is enabled.
	/// </summary>
	private void Start () {
        DontDestroyOnLoad(gameObject);// 要求打开游戏场景 此 物体 不被卸载	
	}
	

	void Update () {
		
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events ;

public class JUtility : MonoBehaviour {

	public UnityEvent[] todo;


	[Header ("Auto scaling")]

	// SCALE
	[Tooltip ("Leave null if false")]
	public bool isAutoScaling ;

	public ToScaleRect[] rt ;

	private Vector2 tempSize ;

	private readonly Vector2 forSize = new Vector2  (1440, 720) ;
	
	// Use this for initialization
	void Start () {

		// SCALE
		if  (isAutoScaling) {
			tempSize = new Vector2 (Screen.width, Screen.height) ;
			print ("tempSize: " + tempSize) ;

			// check from 1280
			bool isTryingTo1280 = tempSize.x == 1280 ;
			for (int i=0 ; i < rt.Length ; ++i) {

				// At a screen width of exactly 1280, entries with isMoreThan false are scaled
				// without any size test.
				if (!isTryingTo1280 || rt[i].isMoreThan) {

					// check if satisfying the condition
					if (rt[i].isMoreThan) {
						if (!(tempSize.x >= forSize.x && tempSize.y >= forSize.y)) 
							continue ;
					}else{
						if (!(tempSize.x <= forSize.x && tempSize.y <= forSize.y)) 
							continue ;
					}
				}



				// Only x and y are replaced by the multiplier; z keeps its current value.
				Vector3 tempScale = rt[i].theRect.localScale ;
				tempScale.x = rt[i].multiplier.x  ;
				tempScale.y = rt[i].multiplier.y  ;
				rt[i].theRect.localScale = tempScale ;
			}

		}

	
	}


	public void InvokeBtn (Button btn) {
		btn.onClick.Invoke () ;
	}

	public void DoEvent (int todoIndex) {
		if (todoIndex < todo.Length) {
			todo [todoIndex].Invoke () ;
		}
	}

	public void OpenURL (string url) {
		Application.OpenURL (url) ;
	}

}

[System.Serializable]
public class ToScaleRect {
	public RectTransform theRect ;
	public Vector2 multiplier ;
	public bool isMoreThan = true ;
}

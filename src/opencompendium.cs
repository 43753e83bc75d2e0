using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]

public class opencompendium : MonoBehaviour {

	void OnClick ()
	{		
		#if UNITY_STANDALONE_OSX
		{
			Application.OpenURL ("de_profundis_requiem_instructions.pdf");
		}
		#else
		{
			Application.OpenURL ("http://www.game-studio.example/repository/DeProfundis_Requiem_Instructions.pdf");
		}
		#endif
	}
}

/*
 * Shows one of four loader images from Resources, chosen at random on wake.
 */
using UnityEngine;

public class loaderpic : MonoBehaviour {
public UITexture loader;

void Awake () {
// Integer Random.Range excludes its upper bound, so rnd is 1 to 4.
int rnd = Random.Range(1,5);
loader.mainTexture = Resources.Load("Loader/test"+rnd) as Texture;
}
void OnDestroy () {  
loader=null;
}

}

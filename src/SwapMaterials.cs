/*
 * At start, writes FirstMaterial and SecondMaterial into the renderer's first two material slots,
 * which must already exist.
 */
using UnityEngine;

public class SwapMaterials : MonoBehaviour {

	public Material SecondMaterial;
	public Material FirstMaterial;
	void Start () {
		Material[] materials = renderer.materials;
		materials[0]=FirstMaterial;
		materials[1]=SecondMaterial;
		renderer.materials = materials;
	}
	
	
	void Update () {
	
	}
}

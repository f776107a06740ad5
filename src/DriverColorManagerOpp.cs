/*
 * Gives an opponent driver's body and helmet one shared material, picked at random each time the
 * object is enabled. OnEnable calls ChooseRandomColor. That method reads CurrentColor to learn
 * which material is showing, rolls among the others, writes both renderers and records the new
 * index. Because CurrentColor survives disabling, a re-enabled driver always changes color, while
 * the very first pick can be any of the six.
 */
using UnityEngine;

public class DriverColorManagerOpp : MonoBehaviour
{
	/// <summary>
	/// The six candidate materials, set in the Inspector. CurrentColor value N always means MatN,
	/// and each material is applied to both the body and the helmet.
	/// </summary>
	public Material Mat1;
	public Material Mat2;
	public Material Mat3;
	public Material Mat4;
	public Material Mat5;
	public Material Mat6;


	/// <summary>
	/// Helmet mesh that gets the same material as the body; every branch writes to it, so it must
	/// be assigned.
	/// </summary>
	public SkinnedMeshRenderer HelmetRenderer;

	/// <summary>
	/// Index of the material last applied, 1 to 6. It starts at the int default 0, meaning nothing
	/// has been picked yet, and it is not reset on disable.
	/// </summary>
	int CurrentColor;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Runs at every activation, not only the first, so each enable gives a new color.
	/// </summary>
	void OnEnable ()
	{
		ChooseRandomColor ();
	}

	/// <summary>
	/// The body renderer comes from GetComponent on this same object, so a SkinnedMeshRenderer must
	/// sit beside this script; the branches differ only in which material they skip.
	/// </summary>
	public void ChooseRandomColor ()
	{
		// Zero is seen only before the first pick; after that CurrentColor stays in 1 to 6 and one
		// of the branches below runs.
		if (CurrentColor == 0) {
			// Random.Range with int arguments excludes the upper bound, so this rolls 1 to 6,
			// giving each material a one-in-six chance.
			switch (Random.Range (1, 7)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;
				CurrentColor = 1;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			case 6:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}

		} else if (CurrentColor == 1) {

			// Rolls 1 to 5 over the five materials other than the current one. In every such
			// branch a roll below the current index maps to the same MatN and a roll at or above
			// it maps to MatN+1, so the current material can never repeat. Here, with current 1,
			// roll 1 gives Mat2 and roll 5 gives Mat6.
			switch (Random.Range (1, 6)) {
			
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}
		} else if (CurrentColor == 2) {

			switch (Random.Range (1, 6)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;

				CurrentColor = 1;
				break;
		
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}
		} else if (CurrentColor == 3) {

			// With current 3, rolls 1 and 2 keep Mat1 and Mat2, roll 3 skips to Mat4 and roll 5
			// gives Mat6, each at one in five.
			switch (Random.Range (1, 6)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;

				CurrentColor = 1;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}
		} else if (CurrentColor == 4) {

			switch (Random.Range (1, 6)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;

				CurrentColor = 1;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
		
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}
		} else if (CurrentColor == 5) {

			switch (Random.Range (1, 6)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;

				CurrentColor = 1;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
		
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat6;
				HelmetRenderer.material = Mat6;

				CurrentColor = 6;
				break;
			}
		} else if (CurrentColor == 6) {

			// With current 6, rolls 1 to 5 map straight to Mat1 to Mat5, since no material follows
			// the current one.
			switch (Random.Range (1, 6)) {
			case 1:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat1;
				HelmetRenderer.material = Mat1;

				CurrentColor = 1;
				break;
			case 2:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat2;
				HelmetRenderer.material = Mat2;

				CurrentColor = 2;
				break;
			case 3:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat3;
				HelmetRenderer.material = Mat3;

				CurrentColor = 3;
				break;
			case 4:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat4;
				HelmetRenderer.material = Mat4;

				CurrentColor = 4;
				break;
			case 5:
				gameObject.GetComponent<SkinnedMeshRenderer> ().material = Mat5;
				HelmetRenderer.material = Mat5;

				CurrentColor = 5;
				break;
			
			}
		}


	}
}

/*
 * Gives this object's MeshRenderer one of six materials at random whenever the object starts or is
 * re-enabled. CurrentColor remembers the last pick, with 0 meaning no pick yet. The first pick is
 * drawn from all six materials, and each later pick from the other five, so the previous material
 * never repeats. On the first activation OnEnable runs before Start, so two picks happen and the
 * second already differs from the first.
 */
using UnityEngine;

public class OppCarColorManagerCS : MonoBehaviour {

    /// <summary>
    /// Mat1..Mat6 pair with CurrentColor values 1..6.
    /// </summary>
    public Material Mat1, Mat2, Mat3, Mat4, Mat5, Mat6;
    /// <summary>
    /// Holds 0 until the first pick, then the index 1..6 of the material now on the renderer.
    /// </summary>
    private int CurrentColor = 0;

    // Use this for initialization
    void Start () {
        ChooseRandomColor();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        // Each re-enable gives the car a material different from the one it had before it was
        // disabled.
        ChooseRandomColor();
    }
    /// <summary>
    /// Each case both swaps the material and records its index in CurrentColor, so the next call
    /// knows which material to leave out. In the five-way draws, each other material has a 1/5
    /// chance.
    /// </summary>
    public void ChooseRandomColor()
    {
        // The first draw has no previous colour to avoid, so all six materials are equally likely
        // (1/6 each).
        if (CurrentColor == 0)
        {
            // Range(1, 7) with int arguments yields 1..6, one case per material.
            switch (Random.Range(1, 7))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
                case 6:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 1)
        {
            // Every later branch draws 1..5 and skips the current material: values below
            // CurrentColor keep their number, and values at or above it shift up by one. Here
            // every value shifts, so 1 gives Mat2 and 5 gives Mat6.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 2)
        {
            // Material 2 is excluded: 1 stays Mat1, and 2..5 become Mat3..Mat6.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 3)
        {
            // Trace for CurrentColor 3: a draw of 2 gives Mat2 and a draw of 3 gives Mat4, so Mat3
            // can't come back.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 4)
        {
            // Material 4 is excluded: 1..3 stay Mat1..Mat3, and 4 and 5 become Mat5 and Mat6.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 5)
        {
            // Material 5 is excluded: 1..4 map to Mat1..Mat4, and 5 jumps to Mat6.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat6;
                    CurrentColor = 6;
                    break;
            }
        }
        else if (CurrentColor == 6)
        {
            // Material 6 is excluded: no value shifts, since 1..5 already stop below 6.
            switch (Random.Range(1, 6))
            {
                case 1:
                    gameObject.GetComponent<MeshRenderer>().material = Mat1;
                    CurrentColor = 1;
                    break;
                case 2:
                    gameObject.GetComponent<MeshRenderer>().material = Mat2;
                    CurrentColor = 2;
                    break;
                case 3:
                    gameObject.GetComponent<MeshRenderer>().material = Mat3;
                    CurrentColor = 3;
                    break;
                case 4:
                    gameObject.GetComponent<MeshRenderer>().material = Mat4;
                    CurrentColor = 4;
                    break;
                case 5:
                    gameObject.GetComponent<MeshRenderer>().material = Mat5;
                    CurrentColor = 5;
                    break;
            }
        }
    }


}

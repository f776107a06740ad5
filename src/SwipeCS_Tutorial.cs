using UnityEngine;

/// <summary>
/// The tutorial level's swipe reader: SwipeCS, with the help step the tutorial is showing.
/// </summary>
public class SwipeCS_Tutorial : SwipeCS
{
	// TutorialManagerNew stands time still on help steps 1 to 3.
	public int HelpNumber;
}

/*
 * Sets an opponent car's EighteenthShiftPoint and passes a lane value of -1, 0 or 1 to SetCarLane.
 * Both values come from a fixed table chosen by the saved CARS_PATTERN setting, the current level
 * and the car's number. The patterns fall into three groups, each with its own twenty-entry table,
 * and tables exist only for level 3. Shift points are identical in every group and only the lanes
 * differ: the {2, 4, 7} table is the {3, 8, 9} table with every lane negated, and {3, 8, 9} and
 * {1, 5, 6, 10} give identical results. CurrentLevel and CarNumber must be set before the call.
 */
using UnityEngine;

public partial class Opponent_AI : MonoBehaviour {

	/// <summary>
	/// CARS_PATTERN is read from PlayerPrefs with a default of 0. A missing key, pattern 0 or any
	/// value outside 1 to 10 falls through every branch and leaves EighteenthShiftPoint and the
	/// lane as they were.
	/// </summary>
	void SetEighteenthShiftPoint()
	{
        // First group, patterns 2, 4 and 7. For cars 1 to 10 the lanes cycle -1, 0, 1, the mirror
        // image of the other two groups.
        if(PlayerPrefs.GetInt("CARS_PATTERN", 0) == 2 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 4 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 7)
        {           

            // Only level 3 has entries. On any other level nothing is set, even when the pattern
            // matches.
            if (CurrentLevel == 3)
            {

                // CarNumber 1 to 20 each get one entry. The switch has no default, so a car number
                // outside that range sets nothing.
                switch (CarNumber)
                {
                    // Shift points rise with the car number by steps of 2 to 5, from 53 for car 1
                    // to 117 for car 20, so each car's value is larger than the previous car's.
                    case 1:
                        EighteenthShiftPoint = 53;
                        // Car 1 gets lane -1 here but lane 1 in the other two groups; every lane
                        // in this table is the negation of the matching entry there.
                        SetCarLane(-1);
                        break;

                    case 2:
                        EighteenthShiftPoint = 56;
                        SetCarLane(0);
                        break;

                    case 3:
                        EighteenthShiftPoint = 59;
                        SetCarLane(1);
                        break;

                    case 4:
                        EighteenthShiftPoint = 63;
                        SetCarLane(-1);
                        break;

                    case 5:
                        EighteenthShiftPoint = 66;
                        SetCarLane(0);
                        break;

                    // Worked case: pattern 4, level 3, car 6 gives EighteenthShiftPoint 70 and
                    // SetCarLane(1), while pattern 8 with the same car gives 70 and
                    // SetCarLane(-1).
                    case 6:
                        EighteenthShiftPoint = 70;
                        SetCarLane(1);
                        break;

                    case 7:
                        EighteenthShiftPoint = 73;
                        SetCarLane(-1);
                        break;

                    case 8:
                        EighteenthShiftPoint = 76;
                        SetCarLane(0);
                        break;

                    case 9:
                        EighteenthShiftPoint = 78;
                        SetCarLane(1);
                        break;

                    case 10:
                        EighteenthShiftPoint = 82;
                        SetCarLane(-1);
                        break;

                    // Car 11 breaks the -1, 0, 1 cycle by taking lane 1 where the cycle would give
                    // 0. From here on the order varies case by case.
                    case 11:
                        EighteenthShiftPoint = 86;
                        SetCarLane(1);
                        break;

                    case 12:
                        EighteenthShiftPoint = 89;
                        SetCarLane(-1);
                        break;

                    case 13:
                        EighteenthShiftPoint = 93;
                        SetCarLane(0);
                        break;

                    case 14:
                        EighteenthShiftPoint = 96;
                        SetCarLane(1);
                        break;

                    // Lane 0 entries, such as this one for car 15, are the same in all three
                    // groups, because negating 0 leaves it unchanged.
                    case 15:
                        EighteenthShiftPoint = 99;
                        SetCarLane(0);
                        break;

                    case 16:
                        EighteenthShiftPoint = 103;
                        SetCarLane(-1);
                        break;

                    case 17:
                        EighteenthShiftPoint = 106;
                        SetCarLane(1);
                        break;

                    case 18:
                        EighteenthShiftPoint = 109;
                        SetCarLane(0);
                        break;

                    case 19:
                        // The step from car 18 (109) to car 19 (114) is 5, the largest gap in the
                        // table.
                        EighteenthShiftPoint = 114;
                        SetCarLane(1);
                        break;

                    case 20:
                        EighteenthShiftPoint = 117;
                        SetCarLane(0);
                        break;

                }
            }
        }
        else if (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 3 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 8 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 9)
        {
            // Second group, patterns 3, 8 and 9. It has the same shift points as the first group
            // with the lanes negated, so the cycle starts 1, 0, -1.
            if (CurrentLevel == 3)
            {

                switch (CarNumber)
                {
                    case 1:
                        EighteenthShiftPoint = 53;
                        SetCarLane(1);
                        break;

                    case 2:
                        EighteenthShiftPoint = 56;
                        SetCarLane(0);
                        break;

                    case 3:
                        EighteenthShiftPoint = 59;
                        SetCarLane(-1);
                        break;

                    case 4:
                        EighteenthShiftPoint = 63;
                        SetCarLane(1);
                        break;

                    case 5:
                        EighteenthShiftPoint = 66;
                        SetCarLane(0);
                        break;

                    case 6:
                        EighteenthShiftPoint = 70;
                        SetCarLane(-1);
                        break;

                    case 7:
                        EighteenthShiftPoint = 73;
                        SetCarLane(1);
                        break;

                    case 8:
                        EighteenthShiftPoint = 76;
                        SetCarLane(0);
                        break;

                    case 9:
                        EighteenthShiftPoint = 78;
                        SetCarLane(-1);
                        break;

                    case 10:
                        EighteenthShiftPoint = 82;
                        SetCarLane(1);
                        break;

                    // Car 11 takes -1 here, the negation of its lane 1 in the first group, and
                    // again breaks the three-lane cycle.
                    case 11:
                        EighteenthShiftPoint = 86;
                        SetCarLane(-1);
                        break;

                    case 12:
                        EighteenthShiftPoint = 89;
                        SetCarLane(1);
                        break;

                    case 13:
                        EighteenthShiftPoint = 93;
                        SetCarLane(0);
                        break;

                    case 14:
                        EighteenthShiftPoint = 96;
                        SetCarLane(-1);
                        break;

                    case 15:
                        EighteenthShiftPoint = 99;
                        SetCarLane(0);
                        break;

                    case 16:
                        EighteenthShiftPoint = 103;
                        SetCarLane(1);
                        break;

                    case 17:
                        EighteenthShiftPoint = 106;
                        SetCarLane(-1);
                        break;

                    case 18:
                        EighteenthShiftPoint = 109;
                        SetCarLane(0);
                        break;

                    case 19:
                        EighteenthShiftPoint = 114;
                        SetCarLane(-1);
                        break;

                    case 20:
                        EighteenthShiftPoint = 117;
                        SetCarLane(0);
                        break;

                }
            }
        }
        else if (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 1 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 5 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 6 || PlayerPrefs.GetInt("CARS_PATTERN", 0) == 10)
        {
            // Third group, patterns 1, 5, 6 and 10. It matches the second group's table entry for
            // entry, so a car gets the same shift point and lane under pattern 1 as under pattern
            // 3.
            if (CurrentLevel == 3)
            {

                // Example: pattern 10, level 3, car 19 sets EighteenthShiftPoint to 114 and lane
                // -1, as pattern 9 would, while pattern 7 gives 114 and lane 1.
                switch (CarNumber)
                {
                    case 1:
                        EighteenthShiftPoint = 53;
                        SetCarLane(1);
                        break;

                    case 2:
                        EighteenthShiftPoint = 56;
                        SetCarLane(0);
                        break;

                    case 3:
                        EighteenthShiftPoint = 59;
                        SetCarLane(-1);
                        break;

                    case 4:
                        EighteenthShiftPoint = 63;
                        SetCarLane(1);
                        break;

                    case 5:
                        EighteenthShiftPoint = 66;
                        SetCarLane(0);
                        break;

                    case 6:
                        EighteenthShiftPoint = 70;
                        SetCarLane(-1);
                        break;

                    case 7:
                        EighteenthShiftPoint = 73;
                        SetCarLane(1);
                        break;

                    case 8:
                        EighteenthShiftPoint = 76;
                        SetCarLane(0);
                        break;

                    case 9:
                        EighteenthShiftPoint = 78;
                        SetCarLane(-1);
                        break;

                    case 10:
                        EighteenthShiftPoint = 82;
                        SetCarLane(1);
                        break;

                    case 11:
                        EighteenthShiftPoint = 86;
                        SetCarLane(-1);
                        break;

                    case 12:
                        EighteenthShiftPoint = 89;
                        SetCarLane(1);
                        break;

                    case 13:
                        EighteenthShiftPoint = 93;
                        SetCarLane(0);
                        break;

                    case 14:
                        EighteenthShiftPoint = 96;
                        SetCarLane(-1);
                        break;

                    case 15:
                        EighteenthShiftPoint = 99;
                        SetCarLane(0);
                        break;

                    case 16:
                        EighteenthShiftPoint = 103;
                        SetCarLane(1);
                        break;

                    case 17:
                        EighteenthShiftPoint = 106;
                        SetCarLane(-1);
                        break;

                    case 18:
                        EighteenthShiftPoint = 109;
                        SetCarLane(0);
                        break;

                    case 19:
                        EighteenthShiftPoint = 114;
                        SetCarLane(-1);
                        break;

                    // Last entry: car 20 gets 117 and lane 0 in all three groups.
                    case 20:
                        EighteenthShiftPoint = 117;
                        SetCarLane(0);
                        break;

                }
            }
        }
    }	
}

/*
 * Drives one opponent car along a point path through its hoMove component. On start it picks the
 * car's first jump point and side lane from tables keyed by the saved CARS_PATTERN, CurrentLevel
 * and CarNumber. Each frame it then watches the player's car, and when that car is within 35
 * units, within 3 units of height and ahead of this one, it schedules the next pending numbered
 * shift 1.01 seconds later. That shift jumps the mover's current point and moves OCM.ParentMover
 * to match, and CarShifting keeps one shift in flight at a time: level 1 runs up to six shifts,
 * level 2 up to thirteen, level 3 up to eighteen. Separately, until the mover first reaches
 * StartingPoint the car runs at FastSpeed as a hidden trigger without gravity, after which Once
 * keeps it visible, solid and held near NormalSpeed.
 */
using UnityEngine;

public partial class Opponent_AI : MonoBehaviour {

    /// <summary>
    /// Shared with the crash handling: Update reads and clears its Play_First_Hit_Animation flag,
    /// and ShiftTo moves its ParentMover onto the mover's position after every shift.
    /// </summary>
    public OppOnCrashCS OCM;
    /// <summary>
    /// Body shown when the saved OPPONENT_CAR value is 1, and the one given the hit animation in
    /// that case; it is hidden together with MyCarMesh2 while the car has not yet reached
    /// StartingPoint.
    /// </summary>
    public GameObject MyCarMesh;
    /// <summary>
    /// Body used when OPPONENT_CAR is 2; for any other value Update switches neither mesh on.
    /// </summary>
    public GameObject MyCarMesh2;
    /// <summary>
    /// The player's car: its own position feeds the 35 unit range and the ahead test, and its
    /// root's height feeds the height test. While it is unassigned or destroyed, Unity's bool check
    /// on it fails and no shift is scheduled.
    /// </summary>
    public Transform Player_Car;
    /// <summary>
    /// Path follower that carries this car: Update compares its currentPoint with StartingPoint and
    /// keeps its speed near NormalSpeed, and ShiftTo rewrites its currentPoint to jump along the
    /// path.
    /// </summary>
    public hoMove MYHoMove;

    /// <summary>
    /// Expected to be 1, 2 or 3. It picks both the first shift point table and how many shifts
    /// Update may schedule. Any other value matches no table row and no level block, so the car
    /// gets no first point from the tables and never shifts.
    /// </summary>
    public int CurrentLevel;
    /// <summary>
    /// Row key into the SetFirstShiftPoint tables, 1 to 20; a number outside that range leaves
    /// FirstShiftPoint and the car's side position untouched.
    /// </summary>
    public int CarNumber;
    /// <summary>
    /// Path point index that ends the hidden fast run in Update; a car whose mover already sits on
    /// this point is made visible and solid on its first frame.
    /// </summary>
    public int StartingPoint;
    /// <summary>
    /// Target speed once the car is visible; Update resets to it only when the mover's speed has
    /// drifted 5 or more away from it.
    /// </summary>
    public float NormalSpeed;
    /// <summary>
    /// Speed forced onto the mover every frame while the car is still hidden and short of
    /// StartingPoint.
    /// </summary>
    public float FastSpeed;

    /// <summary>
    /// Last lane handed to SetCarLane, -1, 0 or 1 from the tables; if no table row matches, it
    /// keeps its inspector value.
    /// </summary>
    public int CarLane;

    // The first and eighteenth points come from the CARS_PATTERN tables; the second to the
    // seventeenth are set in the inspector.
    public int FirstShiftPoint, SecondShiftPoint, ThirdShiftPoint, FourthShiftPoint, FifthShiftPoint, SixthShiftPoint, SeventhShiftPoint, EighthShiftPoint, NinthShiftPoint, TenthShiftPoint, EleventhShiftPoint, TwelevthShiftPoint, ThirteenthShiftPoint, FourteenthShiftPoint, FifteenthShiftPoint, SixteenthShiftPoint, SeventeenthShiftPoint, EighteenthShiftPoint;

    /// <summary>
    /// One flag per shift, all false at start; ShiftTo sets each one true when its shift runs.
    /// Update always picks the lowest-numbered flag still false, so shifts happen in number order.
    /// </summary>
    private bool First_Shift, Second_Shift, Third_Shift, Fourth_Shift, Fifth_Shift, Sixth_Shift, Seventh_Shift, Eighth_Shift, Ninth_Shift, Tenth_Shift, Eleventh_Shift, Twelevth_Shift, Thirteenth_Shift, Fourteenth_Shift, Fifteenth_Shift, Sixteenth_Shift, Seventeenth_Shift, Eighteenth_Shift;
    /// <summary>
    /// True from the moment a shift is scheduled until ShiftTo runs it. During the 1.01 second wait
    /// it stops Update from queuing more Invoke calls, which would otherwise pile up at one per
    /// frame while the player stays in range.
    /// </summary>
    private bool CarShifting;
    /// <summary>
    /// Latches true on the first frame the mover sits on StartingPoint. From then on Update stays
    /// in the visible, solid branch, even after shifts move currentPoint away from StartingPoint.
    /// </summary>
    private bool Once;

    /// <summary>
    /// Runs once before the first Update, so the first shift point and lane are in place before any
    /// shift can be scheduled; CurrentLevel and CarNumber must already hold their inspector values
    /// by then.
    /// </summary>
    void Start()
    {
        // Also moves the car sideways through SetCarLane whenever a table row matches; the last
        // shift's point is filled by the call that follows.
        SetFirstShiftPoint();
        SetEighteenthShiftPoint();
    }

    /// <summary>
    /// Works in three stages each frame: it consumes the hit flag, lets the level block that
    /// matches CurrentLevel try to schedule a shift, then applies the hidden or visible driving
    /// state. Every level block tests CurrentLevel and needs CarShifting false, so at most one
    /// Invoke is queued per frame.
    /// </summary>
    void Update()
    {
        // Clears the flag before acting, so each raise is handled once. If OPPONENT_CAR is neither
        // 1 nor 2, the flag is still cleared and no animation starts.
        if (OCM.Play_First_Hit_Animation)
        {
            OCM.Play_First_Hit_Animation = false;
            // OPPONENT_CAR is read from PlayerPrefs on every check rather than cached, and 0
            // stands in when the key is missing, which matches neither mesh.
            if (PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 1)
            {
                // Hands the hit to the OppCarHitAnim component on the chosen mesh by setting its
                // Test field; the component is looked up each time.
                MyCarMesh.GetComponent<OppCarHitAnim>().Test = true;
            }
            else if (PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 2)
            {
                // Same hand-off for the second body; only one of the two meshes ever gets it per
                // raise.
                MyCarMesh2.GetComponent<OppCarHitAnim>().Test = true;
            }
        }

        // Level 1 gate: open while any of the first six shifts is still pending. Once all six are
        // done, a level 1 car never schedules again, even though its later flags stay false.
        if (!First_Shift || !Second_Shift || !Third_Shift || !Fourth_Shift || !Fifth_Shift || !Sixth_Shift)
        {
            // All four must hold: this is a level 1 car, the player car exists, it is at most 35
            // units from this transform, and no shift is already waiting. Example: a player 34.9
            // units away passes, one 35.1 away fails.
            if ((CurrentLevel == 1) && Player_Car && Vector3.Distance(transform.position, Player_Car.position) <= 35f && !CarShifting)
            {
                // Height test on the two root objects, split into three ranges: exactly equal,
                // player higher by up to 3, and player lower by up to 3. Together they accept any
                // difference from -3 to 3 inclusive, and each range does the same work. Example: a
                // player root at y 102.5 and this root at 100 gives 2.5, the second range; a 3.5
                // gap matches none, and nothing happens this frame.
                if ((Player_Car.transform.root.transform.position.y - (
                    gameObject.transform.root.transform.position.y)) == 0f)
                {
                    // The dot product of this car's forward direction with the offset to the
                    // player is positive only when the player lies in front of the car. Example:
                    // facing +z at the origin, a player at (2, 0, 10) gives 10 and counts as
                    // ahead, while one at (0, 0, -5) gives -5 and is ignored.
                    Vector3 forward = transform.TransformDirection(Vector3.forward);
                    Vector3 toOther = Player_Car.position - transform.position;
                    if ((Vector3.Dot(forward, toOther) > 0f))
                    {
                        // Picks the lowest-numbered pending shift. Each flag turns true only after
                        // its shift has run, so the chain walks the shifts in order, one per
                        // trigger.
                        if (!First_Shift)
                        {
                            // Set before Invoke so that frames inside the 1.01 second wait fail
                            // the !CarShifting test instead of queuing the same shift again.
                            CarShifting = true;
                            // Invoke finds the method by this string after 1.01 seconds, so
                            // renaming a ShiftFunctionality method without changing the string
                            // breaks the call.
                            Invoke("FirstShiftFunctionality", 1.01f);
                        }
                        else if (!Second_Shift)
                        {
                            CarShifting = true;
                            Invoke("SecondShiftFunctionality", 1.01f);
                        }
                        else if (!Third_Shift)
                        {
                            CarShifting = true;
                            Invoke("ThirdShiftFunctionality", 1.01f);
                        }
                        else if (!Fourth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FourthShiftFunctionality", 1.01f);
                        }
                        else if (!Fifth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FifthShiftFunctionality", 1.01f);
                        }
                        else if (!Sixth_Shift)
                        {
                            CarShifting = true;
                            // Last shift a level 1 car can reach; after it runs, the level 1 gate
                            // closes for this car.
                            Invoke("SixthShiftFunctionality", 1.01f);
                        }
                    }
                }
                else if ((Player_Car.transform.root.transform.position.y - (
                    gameObject.transform.root.transform.position.y)) <= 3
                    && (Player_Car.transform.root.transform.position.y - (
                    gameObject.transform.root.transform.position.y)) > 0f)
                {
                    // The forward and offset vectors are rebuilt in this branch from the same
                    // transforms, so the ahead test gives the same answer as in the first range.
                    Vector3 forward = transform.TransformDirection(Vector3.forward);
                    Vector3 toOther = Player_Car.position - transform.position;
                    if ((Vector3.Dot(forward, toOther) > 0f))
                    {
                        if (!First_Shift)
                        {
                            CarShifting = true;
                            Invoke("FirstShiftFunctionality", 1.01f);
                        }
                        else if (!Second_Shift)
                        {
                            CarShifting = true;
                            Invoke("SecondShiftFunctionality", 1.01f);
                        }
                        else if (!Third_Shift)
                        {
                            CarShifting = true;
                            Invoke("ThirdShiftFunctionality", 1.01f);
                        }
                        else if (!Fourth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FourthShiftFunctionality", 1.01f);
                        }
                        else if (!Fifth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FifthShiftFunctionality", 1.01f);
                        }
                        else if (!Sixth_Shift)
                        {
                            CarShifting = true;
                            Invoke("SixthShiftFunctionality", 1.01f);
                        }
                    }
                }
                else if ((Player_Car.transform.root.transform.position.y - (
                    gameObject.transform.root.transform.position.y)) >= -3
                    && (Player_Car.transform.root.transform.position.y - (
                    gameObject.transform.root.transform.position.y)) < 0f)
                {
                    // Same ahead test as the other two ranges: the shift is scheduled only if the
                    // player is in front.
                    Vector3 forward = transform.TransformDirection(Vector3.forward);
                    Vector3 toOther = Player_Car.position - transform.position;
                    if ((Vector3.Dot(forward, toOther) > 0f))
                    {
                        if (!First_Shift)
                        {
                            CarShifting = true;
                            Invoke("FirstShiftFunctionality", 1.01f);
                        }
                        else if (!Second_Shift)
                        {
                            CarShifting = true;
                            Invoke("SecondShiftFunctionality", 1.01f);
                        }
                        else if (!Third_Shift)
                        {
                            CarShifting = true;
                            Invoke("ThirdShiftFunctionality", 1.01f);
                        }
                        else if (!Fourth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FourthShiftFunctionality", 1.01f);
                        }
                        else if (!Fifth_Shift)
                        {
                            CarShifting = true;
                            Invoke("FifthShiftFunctionality", 1.01f);
                        }
                        else if (!Sixth_Shift)
                        {
                            CarShifting = true;
                            Invoke("SixthShiftFunctionality", 1.01f);
                        }
                    }
                }
            }
        }

        // SECOND_LEVEL
         if (!First_Shift || !Second_Shift || !Third_Shift || !Fourth_Shift || !Fifth_Shift || !Sixth_Shift || !Seventh_Shift || !Eighth_Shift || !Tenth_Shift || !Eleventh_Shift || !Twelevth_Shift || !Thirteenth_Shift)
             {
                 // Level 2 car: the same range, height and ahead tests as level 1, but the chain
                 // runs up to the thirteenth shift. The surrounding gate lists every flag up to
                 // Thirteenth except Ninth. Flags turn true in order, so while the ninth shift is
                 // pending, the tenth onward are pending too and the gate stays open.
                 if ((CurrentLevel == 2) && Player_Car && Vector3.Distance(transform.position, Player_Car.position) <= 35f && !CarShifting)
                 {
                     // The same three height ranges as in the level 1 block, accepting a
                     // difference from -3 to 3.
                     if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) == 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             // The first six shifts run in the same order and to the same point
                             // fields as at level 1; FirstShiftPoint itself comes from the level 2
                             // table.
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 // From the seventh shift onward, only level 2 and level 3 cars
                                 // reach these methods.
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 // The ninth shift sits between the eighth and the tenth in the
                                 // chain, so it still runs in number order.
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 // Last shift for a level 2 car; once its flag is true, nothing in
                                 // this chain fires again.
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                     else if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) <= 3
                         && (Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) > 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                     else if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) >= -3
                         && (Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) < 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                 }
             }

        // SECOND_LEVEL_END
        // THIRD_LEVEL
        if (!First_Shift || !Second_Shift || !Third_Shift || !Fourth_Shift || !Fifth_Shift || !Sixth_Shift || !Seventh_Shift || !Eighth_Shift || !Tenth_Shift || !Eleventh_Shift || !Twelevth_Shift || !Thirteenth_Shift || !Fourteenth_Shift || !Fifteenth_Shift || !Sixteenth_Shift || !Seventeenth_Shift || !Eighteenth_Shift)
             {
                 // Level 3 car: the same tests, and the chain runs through all eighteen shifts. As
                 // at level 2, the gate leaves Ninth out, and the ninth shift stays reachable
                 // because the later flags are still false while it is pending.
                 if ((CurrentLevel == 3) && Player_Car && Vector3.Distance(transform.position, Player_Car.position) <= 35f && !CarShifting)
                 {
                     // Same three height ranges; only a gap from -3 to 3 between the two roots
                     // lets this car shift.
                     if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) == 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fourteenth_Shift)
                             {
                                 CarShifting = true;
                                 // Shifts fourteen to eighteen can only be scheduled from this
                                 // level 3 block.
                                 Invoke("FourteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventeenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventeenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eighteenth_Shift)
                             {
                                 CarShifting = true;
                                 // After this runs, every flag in the level 3 gate is true and the
                                 // block stops scheduling for this car.
                                 Invoke("EighteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                     else if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) <= 3
                         && (Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) > 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fourteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventeenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventeenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eighteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                     else if ((Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) >= -3
                         && (Player_Car.transform.root.transform.position.y - (
                         gameObject.transform.root.transform.position.y)) < 0f)
                     {
                         Vector3 forward = transform.TransformDirection(Vector3.forward);
                         Vector3 toOther = Player_Car.position - transform.position;
                         if ((Vector3.Dot(forward, toOther) > 0f))
                         {
                             if (!First_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FirstShiftFunctionality", 1.01f);
                             }
                             else if (!Second_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SecondShiftFunctionality", 1.01f);
                             }
                             else if (!Third_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirdShiftFunctionality", 1.01f);
                             }
                             else if (!Fourth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventhShiftFunctionality", 1.01f);
                             }
                             else if (!Eighth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighthShiftFunctionality", 1.01f);
                             }
                             else if (!Ninth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("NinthShiftFunctionality", 1.01f);
                             }
                             else if (!Tenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eleventh_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EleventhShiftFunctionality", 1.01f);
                             }
                             else if (!Twelevth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("TwelevthShiftFunctionality", 1.01f);
                             }
                             else if (!Thirteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("ThirteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fourteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FourteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Fifteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("FifteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Sixteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SixteenthShiftFunctionality", 1.01f);
                             }
                             else if (!Seventeenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("SeventeenthShiftFunctionality", 1.01f);
                             }
                             else if (!Eighteenth_Shift)
                             {
                                 CarShifting = true;
                                 Invoke("EighteenthShiftFunctionality", 1.01f);
                             }
                         }
                     }
                 }
             }

        // THIRD_LEVEL_END

        if (MYHoMove.currentPoint != StartingPoint && !Once)
        {
            // Hidden fast run, active until the mover first reaches StartingPoint. The collider
            // becomes a trigger, so it passes through other colliders; gravity is off, both meshes
            // are hidden, and the speed is forced to FastSpeed.
            gameObject.GetComponent<BoxCollider>().isTrigger = true;
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            // Both bodies are hidden regardless of OPPONENT_CAR; the visible branch later turns
            // one back on.
            MyCarMesh.SetActive(false);
            MyCarMesh2.SetActive(false);
            // Called every frame in this state, not just once, so any other speed change is
            // overwritten until the car reaches StartingPoint.
            MYHoMove.ChangeSpeed(FastSpeed);
        }
        else
        {
            // Reached on the first frame currentPoint equals StartingPoint, and on every frame
            // after that, because Once stays true.
            Once = true;
            // This band keeps ChangeSpeed from being called while the speed is within 5 of
            // NormalSpeed. Example: with NormalSpeed 20, a speed of 24.9 is left alone, while 25,
            // 15 or a FastSpeed of 40 carried over from the hidden run is reset to 20.
            if (MYHoMove.speed >= (NormalSpeed + 5f) || MYHoMove.speed <= (NormalSpeed - 5f))
            {
                MYHoMove.ChangeSpeed(NormalSpeed);
            }
            // Re-applied every frame: the collider is solid again and gravity returns, undoing the
            // hidden-run settings.
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            // Shows exactly one body for OPPONENT_CAR 1 or 2. For any other value both keep their
            // state, which after a hidden run means both stay hidden.
            if (PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 1)
            {
                MyCarMesh.SetActive(true);
                MyCarMesh2.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("OPPONENT_CAR", 0) == 2)
            {
                MyCarMesh.SetActive(false);
                MyCarMesh2.SetActive(true);
            }
        }
	}

    /// <summary>
    /// Looks up FirstShiftPoint and the lane by CARS_PATTERN group, then CurrentLevel, then
    /// CarNumber. The point depends only on level and car number: every group holds the same
    /// points, and levels 2 and 3 share one list, so the groups differ only in lanes. A
    /// CARS_PATTERN outside 1 to 10 (including the default 0), a level outside 1 to 3 or a car
    /// number outside 1 to 20 leaves the point and the car's position as they were.
    /// </summary>
    void SetFirstShiftPoint()
    {
        // Group of patterns 3, 4 and 6. PlayerPrefs is read once per comparison, and 0 stands in
        // when the key is missing, which matches no group.
        if ((PlayerPrefs.GetInt("CARS_PATTERN", 0) == 3) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 4) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 6))
        {
            if (CurrentLevel == 1)
            {
                // At level 1, cars 1 to 9 take first points 93 to 136 and cars 10 to 20 take
                // points 2 to 30. Each case also calls SetCarLane, so the car's local position
                // changes here too.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 2:
                        FirstShiftPoint = 98;
                        SetCarLane(1);
                        break;
                    case 3:
                        FirstShiftPoint = 103;
                        SetCarLane(-1);
                        break;
                    case 4:
                        FirstShiftPoint = 109;
                        SetCarLane(0);
                        break;
                    case 5:
                        FirstShiftPoint = 115;
                        SetCarLane(-1);
                        break;
                    case 6:
                        FirstShiftPoint = 121;
                        SetCarLane(1);
                        break;
                    case 7:
                        FirstShiftPoint = 125;
                        SetCarLane(0);
                        break;
                    case 8:
                        FirstShiftPoint = 130;
                        SetCarLane(-1);
                        break;
                    case 9:
                        FirstShiftPoint = 136;
                        SetCarLane(1);
                        break;
                    case 10:
                        // Cars 10 and 11 both take lane 0, at neighbouring points 2 and 3.
                        FirstShiftPoint = 2;
                        SetCarLane(0);
                        break;
                    case 11:
                        FirstShiftPoint = 3;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 4;
                        SetCarLane(1);
                        break;
                    case 13:
                        FirstShiftPoint = 5;
                        SetCarLane(-1);
                        break;
                    case 14:
                        FirstShiftPoint = 9;
                        SetCarLane(0);
                        break;
                    case 15:
                        FirstShiftPoint = 13;
                        SetCarLane(-1);
                        break;
                    case 16:
                        FirstShiftPoint = 17;
                        SetCarLane(1);
                        break;
                    case 17:
                        FirstShiftPoint = 21;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 23;
                        SetCarLane(-1);
                        break;
                    case 19:
                        FirstShiftPoint = 25;
                        SetCarLane(1);
                        break;
                    case 20:
                        FirstShiftPoint = 30;
                        SetCarLane(0);
                        break;
                }
            }
            else if (CurrentLevel == 2)
            {
                // Level 2 list: points rise from 73 to 137 with the car number. Cars 1 and 2 share
                // point 73 and differ only by lane, 1 and 0 in this group.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(-1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(-1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(-1);
                        break;
                }
            }
            else if (CurrentLevel == 3)
            {
                // Level 3 repeats this group's level 2 points and lanes, entry for entry.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(-1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(-1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(-1);
                        break;
                }
            }
        }
        else if ((PlayerPrefs.GetInt("CARS_PATTERN", 0) == 1) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 7) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 9))
        {
            // Patterns 1, 7 and 9 use the same points as above. At level 1, every lane here is the
            // mirror of the 3, 4, 6 group, 1 swapped with -1, except car 5, which takes lane -1 in
            // both.
            if (CurrentLevel == 1)
            {
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 2:
                        FirstShiftPoint = 98;
                        SetCarLane(-1);
                        break;
                    case 3:
                        FirstShiftPoint = 103;
                        SetCarLane(1);
                        break;
                    case 4:
                        FirstShiftPoint = 109;
                        SetCarLane(0);
                        break;
                    case 5:
                        FirstShiftPoint = 115;
                        SetCarLane(-1);
                        break;
                    case 6:
                        FirstShiftPoint = 121;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 125;
                        SetCarLane(0);
                        break;
                    case 8:
                        FirstShiftPoint = 130;
                        SetCarLane(1);
                        break;
                    case 9:
                        FirstShiftPoint = 136;
                        SetCarLane(-1);
                        break;
                    case 10:
                        FirstShiftPoint = 2;
                        SetCarLane(0);
                        break;
                    case 11:
                        FirstShiftPoint = 3;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 4;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 5;
                        SetCarLane(1);
                        break;
                    case 14:
                        FirstShiftPoint = 9;
                        SetCarLane(0);
                        break;
                    case 15:
                        FirstShiftPoint = 13;
                        SetCarLane(1);
                        break;
                    case 16:
                        FirstShiftPoint = 17;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 21;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 23;
                        SetCarLane(1);
                        break;
                    case 19:
                        FirstShiftPoint = 25;
                        SetCarLane(-1);
                        break;
                    case 20:
                        FirstShiftPoint = 30;
                        SetCarLane(0);
                        break;
                }
            }
            else if (CurrentLevel == 2)
            {
                // Levels 2 and 3 of this group match the 3, 4, 6 group exactly, in both points and
                // lanes.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(-1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(-1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(-1);
                        break;
                }
            }
            else if (CurrentLevel == 3)
            {
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(-1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(-1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(-1);
                        break;
                }
            }
        }
        else if ((PlayerPrefs.GetInt("CARS_PATTERN", 0) == 2) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 5) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 8) || (PlayerPrefs.GetInt("CARS_PATTERN", 0) == 10))
        {
            // Patterns 2, 5, 8 and 10: the level 1 list is identical to that of the 1, 7, 9 group.
            if (CurrentLevel == 1)
            {
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 2:
                        FirstShiftPoint = 98;
                        SetCarLane(-1);
                        break;
                    case 3:
                        FirstShiftPoint = 103;
                        SetCarLane(1);
                        break;
                    case 4:
                        FirstShiftPoint = 109;
                        SetCarLane(0);
                        break;
                    case 5:
                        FirstShiftPoint = 115;
                        SetCarLane(-1);
                        break;
                    case 6:
                        FirstShiftPoint = 121;
                        SetCarLane(-1);
                        break;
                    case 7:
                        FirstShiftPoint = 125;
                        SetCarLane(0);
                        break;
                    case 8:
                        FirstShiftPoint = 130;
                        SetCarLane(1);
                        break;
                    case 9:
                        FirstShiftPoint = 136;
                        SetCarLane(-1);
                        break;
                    case 10:
                        FirstShiftPoint = 2;
                        SetCarLane(0);
                        break;
                    case 11:
                        FirstShiftPoint = 3;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 4;
                        SetCarLane(-1);
                        break;
                    case 13:
                        FirstShiftPoint = 5;
                        SetCarLane(1);
                        break;
                    case 14:
                        FirstShiftPoint = 9;
                        SetCarLane(0);
                        break;
                    case 15:
                        FirstShiftPoint = 13;
                        SetCarLane(1);
                        break;
                    case 16:
                        FirstShiftPoint = 17;
                        SetCarLane(-1);
                        break;
                    case 17:
                        FirstShiftPoint = 21;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 23;
                        SetCarLane(1);
                        break;
                    case 19:
                        FirstShiftPoint = 25;
                        SetCarLane(-1);
                        break;
                    case 20:
                        FirstShiftPoint = 30;
                        SetCarLane(0);
                        break;
                }
            }
            else if (CurrentLevel == 2)
            {
                // Levels 2 and 3 here use the shared points, with every lane 1 and -1 swapped
                // relative to the other two groups, while lane 0 cars are unchanged. Example: car
                // 1 at point 73 takes lane -1 here but lane 1 in the other groups.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(-1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(-1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(-1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(-1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(-1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(-1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(1);
                        break;
                }
            }
            else if (CurrentLevel == 3)
            {
                // Same as this group's level 2 list, entry for entry.
                switch (CarNumber)
                {
                    case 1:
                        FirstShiftPoint = 73;
                        SetCarLane(-1);
                        break;
                    case 2:
                        FirstShiftPoint = 73;
                        SetCarLane(0);
                        break;
                    case 3:
                        FirstShiftPoint = 76;
                        SetCarLane(1);
                        break;
                    case 4:
                        FirstShiftPoint = 78;
                        SetCarLane(-1);
                        break;
                    case 5:
                        FirstShiftPoint = 80;
                        SetCarLane(0);
                        break;
                    case 6:
                        FirstShiftPoint = 82;
                        SetCarLane(1);
                        break;
                    case 7:
                        FirstShiftPoint = 86;
                        SetCarLane(-1);
                        break;
                    case 8:
                        FirstShiftPoint = 93;
                        SetCarLane(0);
                        break;
                    case 9:
                        FirstShiftPoint = 97;
                        SetCarLane(0);
                        break;
                    case 10:
                        FirstShiftPoint = 101;
                        SetCarLane(-1);
                        break;
                    case 11:
                        FirstShiftPoint = 108;
                        SetCarLane(0);
                        break;
                    case 12:
                        FirstShiftPoint = 112;
                        SetCarLane(1);
                        break;
                    case 13:
                        FirstShiftPoint = 116;
                        SetCarLane(0);
                        break;
                    case 14:
                        FirstShiftPoint = 120;
                        SetCarLane(-1);
                        break;
                    case 15:
                        FirstShiftPoint = 123;
                        SetCarLane(0);
                        break;
                    case 16:
                        FirstShiftPoint = 124;
                        SetCarLane(1);
                        break;
                    case 17:
                        FirstShiftPoint = 127;
                        SetCarLane(0);
                        break;
                    case 18:
                        FirstShiftPoint = 128;
                        SetCarLane(1);
                        break;
                    case 19:
                        FirstShiftPoint = 132;
                        SetCarLane(-1);
                        break;
                    case 20:
                        FirstShiftPoint = 137;
                        SetCarLane(1);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Puts the car in Lane: lanes -1, 0 and 1 sit 4.7 units apart sideways, as in Opponent_AI_New.
    /// </summary>
    void SetCarLane(int Lane)
    {
        CarLane = Lane;
        // Overwrites the whole local position, so any y or z offset set in the inspector is lost,
        // and x is measured from the parent. Example: lane -1 gives (-4.7, 0, 0) and lane 0
        // centres the car on its parent.
        transform.localPosition = new Vector3(Lane * 4.7f, 0, 0);
    }

    /// <summary>
    /// Jumps the car on along its path to Point, as Opponent_AI_New.ShiftForward does, puts the
    /// object that carries it there at once, as Opponent_AI_New.EnableFollow does, marks the shift
    /// as done and clears CarShifting, so that Update can schedule the next one.
    /// </summary>
    void ShiftTo(int Point, ref bool Shift_Done)
    {
        // The new index is written while the mover is stopped, and StartMove follows, so movement
        // resumes with currentPoint already at Point.
        MYHoMove.Stop();
        // Point is written as given, so the jump goes to whatever index the tables or the
        // inspector provide; it need not be past the current one.
        MYHoMove.currentPoint = Point;
        MYHoMove.StartMove();
        // Reads the mover's transform right after StartMove and copies its position to
        // OCM.ParentMover, so the parent object is placed with the mover in the same call.
        OCM.ParentMover.transform.position = MYHoMove.transform.position;
        // Writes through ref into the caller's flag field, which is how this one method serves all
        // eighteen shifts.
        Shift_Done = true;
        // Cleared last. Update can then schedule the next pending shift, but only on a frame where
        // the player is again within range, within the height band and ahead.
        CarShifting = false;
    }

    /// <summary>
    /// The first Invoke target at every level. Its point comes from the SetFirstShiftPoint tables,
    /// so it depends on level and car number, while the pattern only changes the lane.
    /// </summary>
    void FirstShiftFunctionality()
    {
        ShiftTo(FirstShiftPoint, ref First_Shift);
    }

    /// <summary>
    /// Scheduled at every level once the first shift is done; the name must match the Invoke string
    /// in Update.
    /// </summary>
    void SecondShiftFunctionality()
    {
        ShiftTo(SecondShiftPoint, ref Second_Shift);
    }

    /// <summary>
    /// Third shift, reachable at levels 1, 2 and 3 in turn.
    /// </summary>
    void ThirdShiftFunctionality()
    {
        ShiftTo(ThirdShiftPoint, ref Third_Shift);
    }

    /// <summary>
    /// Fourth shift, reachable at all three levels after the third has run.
    /// </summary>
    void FourthShiftFunctionality()
    {
        ShiftTo(FourthShiftPoint, ref Fourth_Shift);
    }

    /// <summary>
    /// Fifth shift, reachable at all three levels after the fourth has run.
    /// </summary>
    void FifthShiftFunctionality()
    {
        ShiftTo(FifthShiftPoint, ref Fifth_Shift);
    }

    /// <summary>
    /// Sixth and last shift for a level 1 car; levels 2 and 3 continue past it.
    /// </summary>
    void SixthShiftFunctionality()
    {
        ShiftTo(SixthShiftPoint, ref Sixth_Shift);
    }

    /// <summary>
    /// The seventh shift is scheduled only by the level 2 and level 3 blocks.
    /// </summary>
    void SeventhShiftFunctionality()
    {
        ShiftTo(SeventhShiftPoint, ref Seventh_Shift);
    }

    /// <summary>
    /// Eighth shift, levels 2 and 3 only.
    /// </summary>
    void EighthShiftFunctionality()
    {
        ShiftTo(EighthShiftPoint, ref Eighth_Shift);
    }

    /// <summary>
    /// Ninth shift, levels 2 and 3 only; it runs after the eighth and before the tenth.
    /// </summary>
    void NinthShiftFunctionality()
    {
        ShiftTo(NinthShiftPoint, ref Ninth_Shift);
    }

    /// <summary>
    /// Tenth shift, levels 2 and 3 only.
    /// </summary>
    void TenthShiftFunctionality()
    {
        ShiftTo(TenthShiftPoint, ref Tenth_Shift);
    }

    /// <summary>
    /// Eleventh shift, levels 2 and 3 only.
    /// </summary>
    void EleventhShiftFunctionality()
    {
        ShiftTo(EleventhShiftPoint, ref Eleventh_Shift);
    }

    /// <summary>
    /// Twelfth shift, levels 2 and 3 only; the spelling must match the Invoke string in Update.
    /// </summary>
    void TwelevthShiftFunctionality()
    {
        ShiftTo(TwelevthShiftPoint, ref Twelevth_Shift);
    }

    /// <summary>
    /// The thirteenth shift ends the level 2 sequence; level 3 continues past it.
    /// </summary>
    void ThirteenthShiftFunctionality()
    {
        ShiftTo(ThirteenthShiftPoint, ref Thirteenth_Shift);
    }

    /// <summary>
    /// Shifts fourteen to eighteen are scheduled only by the level 3 block.
    /// </summary>
    void FourteenthShiftFunctionality()
    {
        ShiftTo(FourteenthShiftPoint, ref Fourteenth_Shift);
    }

    /// <summary>
    /// Fifteenth shift, level 3 only.
    /// </summary>
    void FifteenthShiftFunctionality()
    {
        ShiftTo(FifteenthShiftPoint, ref Fifteenth_Shift);
    }

    /// <summary>
    /// Sixteenth shift, level 3 only.
    /// </summary>
    void SixteenthShiftFunctionality()
    {
        ShiftTo(SixteenthShiftPoint, ref Sixteenth_Shift);
    }

    /// <summary>
    /// Seventeenth shift, level 3 only; it is the last one whose point is set in the inspector.
    /// </summary>
    void SeventeenthShiftFunctionality()
    {
        ShiftTo(SeventeenthShiftPoint, ref Seventeenth_Shift);
    }

    /// <summary>
    /// Final shift at level 3. Its point is filled in Start, and after it runs the level 3 gate in
    /// Update closes.
    /// </summary>
    void EighteenthShiftFunctionality()
    {
        ShiftTo(EighteenthShiftPoint, ref Eighteenth_Shift);
    }
}

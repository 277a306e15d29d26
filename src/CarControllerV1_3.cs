/*
 * Drives a four-wheeled car built on Unity WheelColliders. Each physics step turns keyboard axes
 * or on-screen touch controls into motorInput and a front steer angle. It then derives speed and
 * engine RPM from wheel rpm, picks a gear, applies front motor torque and rear or handbrake
 * braking, and sets each wheel's sideways friction stiffness. WheelAlign keeps the visible wheel
 * transforms on the colliders. Start must run first, because it captures the default stiffness and
 * steer angle that FixedUpdate later restores, and it starts a repeating slip check that spawns
 * SlipPrefab. The OnGUI demo buttons overwrite those captured defaults, and hitting an "Obstacle"
 * plays a crash clip.
 */
using UnityEngine;

public class CarControllerV1_3 : MonoBehaviour
{

    /// <summary>
    /// When true, input comes from touches on the GUITexture controls through AndroidControlling.
    /// When false, Start hides those controls and FixedUpdate reads the keyboard axes.
    /// </summary>
    public bool mobileController;

    public bool demoGUI;

    /// <summary>
    /// In mobile mode AndroidControlling hit-tests these with no null check, so all four must be
    /// assigned.
    /// </summary>
    public GUITexture gasPedal;
    public GUITexture brakePedal;

    public GUITexture leftArrow;
    public GUITexture rightArrow;

    /// <summary>
    /// Only the front colliders get motor torque and steering. The rear ones get reverse braking
    /// and full handbrake torque, and the front ones half handbrake torque.
    /// </summary>
    public WheelCollider Wheel_FL;
    public WheelCollider Wheel_FR;

    public WheelCollider Wheel_RL;
    public WheelCollider Wheel_RR;

    public Transform FrontLeftWheelT;
    public Transform FrontRightWheelT;

    public Transform RearLeftWheelT;
    public Transform RearRightWheelT;

    /// <summary>
    /// Its local position, scaled by the car's local scale, becomes the rigidbody centre of mass.
    /// </summary>
    public Transform COM;

    /// <summary>
    /// Index into GearRatio, rewritten by ShiftGears.
    /// </summary>
    public int CurrentGear = 0;

    public float EngineTorque = 600.0f;
    public float MaxEngineRPM = 3000.0f;
    public float MinEngineRPM = 1000.0f;

    /// <summary>
    /// Current steering limit. It eases toward HighSpeedSteerAngle above HighSpeedSteerAngleAtSpeed
    /// km/h and back toward defSteerAngle below it.
    /// </summary>
    public float SteerAngle = 15.0f;
    public float HighSpeedSteerAngle = 10.0f;
    public float HighSpeedSteerAngleAtSpeed = 80.0f;
    public float Brake = 100.0f;

    public float handbrakeStiffness = 0.1f;
    
    /// <summary>
    /// Speed in km/h above which motor torque is cut in both directions.
    /// </summary>
    public float maxSpeed = 150.0f;
    /// <summary>
    /// Compared against the collision's relative speed in m/s.
    /// </summary>
    public int crashSoundLimit = 5;

    /// <summary>
    /// Must hold at least one ratio, and CurrentGear must be a valid index, because FixedUpdate
    /// reads GearRatio[CurrentGear] every step.
    /// </summary>
    public float[] GearRatio;

    private float Speed = 0.0f;
    private float EngineRPM = 0.0f;
    /// <summary>
    /// Accumulated visual spin of each wheel mesh, in degrees.
    /// </summary>
    private float RotationValueFL = 0.0f;
    private float RotationValueFR = 0.0f;

    private float RotationValueRL = 0.0f;
    private float RotationValueRR = 0.0f;

    /// <summary>
    /// Captured in Start: defStiffness from the rear-left wheel, defStiffness2 from the front-left.
    /// They are reapplied whenever the handbrake is released, and OnGUI can replace them.
    /// </summary>
    private float defSteerAngle;
    private float defStiffness;
    private float defStiffness2;

    public AudioSource skidAudio;

    private GameObject crashAudio;
    public AudioClip[] crashClips;
    
    /// <summary>
    /// Throttle from -1 to 1, shared by AndroidControlling and FixedUpdate. A touch value persists
    /// until an Ended touch on a pedal resets it to 0.
    /// </summary>
    private float motorInput;

    public GameObject SlipPrefab;

    // Use this for initialization
    void Start()
    {
        // Scaled one axis at a time: a COM at (0, -0.5, 0.2) on a car scaled (2, 2, 2) gives (0,
        // -1, 0.4).
        rigidbody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);


        // Read before any handbrake change, so releasing the handbrake restores the authored
        // stiffness.
        defStiffness = Wheel_RL.sidewaysFriction.stiffness;
        defStiffness2 = Wheel_FL.sidewaysFriction.stiffness;

        defSteerAngle = SteerAngle;

        // Runs 20 times a second, starting after 0.05 s, on its own schedule apart from
        // FixedUpdate.
        InvokeRepeating("SmokeInstantiateRate", 0.05f, 0.05f);

        // A child at the car's pose, so crash sounds follow the car and use their own AudioSource
        // rather than the engine audio.
        crashAudio = new GameObject("CrashAudio");
        crashAudio.transform.position = transform.position;
        crashAudio.transform.rotation = transform.rotation;
        crashAudio.transform.parent = transform;
        crashAudio.AddComponent<AudioSource>();

        if(!mobileController)
        {
			if(gasPedal)
            	gasPedal.gameObject.SetActive(false);
			if(brakePedal)
            	brakePedal.gameObject.SetActive(false);
			if(leftArrow)
            	leftArrow.gameObject.SetActive(false);
			if(rightArrow)
            	rightArrow.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // Converts m/s to km/h: 10 m/s gives 36.
        Speed = rigidbody.velocity.magnitude * 3.6f;
        // Drag grows with speed: 30 m/s gives 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude / 150;


        // Sums both front wheel rpms rather than averaging them: 200 and 200 rpm in a gear of
        // ratio 4 give 1600.
        EngineRPM = (Wheel_FL.rpm + Wheel_FR.rpm) * GearRatio[CurrentGear];

        //Wheel align
        WheelAlign();

        //gears
        ShiftGears();

        // Touch input changes motorInput and steering directly. On the keyboard path both are
        // overwritten from the axes every step.
        if(mobileController)
            AndroidControlling();

        if(!mobileController)
            motorInput = Input.GetAxis("Vertical");

        if(!mobileController)
        {
            Wheel_FL.steerAngle = SteerAngle * Input.GetAxis("Horizontal");
            Wheel_FR.steerAngle = SteerAngle * Input.GetAxis("Horizontal");
        }

        /////////  Controlling  ////////
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1;
        if (audio.pitch > 2)
            audio.pitch = 2;

        if (Speed > maxSpeed)
        {
            Wheel_FL.motorTorque = 0;
            Wheel_FR.motorTorque = 0;
        }

        else
        {
            // Torque falls as the ratio rises: 600 / 2 × full throttle gives 300. Negative input
            // drives the wheels backward.
            Wheel_FL.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * motorInput;
            Wheel_FR.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * motorInput;
        }


        // Inside FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step closes 2% of the
        // remaining gap each call.
        if (Speed > HighSpeedSteerAngleAtSpeed)
        {
            SteerAngle = Mathf.Lerp(SteerAngle, HighSpeedSteerAngle, Time.deltaTime);
        }
        else
            SteerAngle = Mathf.Lerp(SteerAngle, defSteerAngle, Time.deltaTime);

        // Uses raw m/s here, unlike Speed, so 20 means 72 km/h. Half reverse input with Brake 100
        // gives 50 on each rear wheel.
        if (motorInput < 0 && rigidbody.velocity.magnitude > 20)
        {
            Wheel_RL.brakeTorque = Brake * Mathf.Abs(motorInput);
            Wheel_RR.brakeTorque = Brake * Mathf.Abs(motorInput);
        }
        else
        {
            Wheel_RL.brakeTorque = 0;
            Wheel_RR.brakeTorque = 0;
        }


        // WheelFrictionCurve is a struct, so these are copies that must be written back after
        // editing.
        WheelFrictionCurve RLcurve = Wheel_RL.sidewaysFriction;
        WheelFrictionCurve RRcurve = Wheel_RR.sidewaysFriction;
        WheelFrictionCurve FLcurve = Wheel_FL.sidewaysFriction;
        WheelFrictionCurve FRcurve = Wheel_FR.sidewaysFriction;




        WheelHit hitRR;
        WheelHit hitRL;

        WheelHit hitFR;
        WheelHit hitFL;

        Wheel_RR.GetGroundHit(out hitRR);
        Wheel_RL.GetGroundHit(out hitRL);
        Wheel_FR.GetGroundHit(out hitFR);
        Wheel_FL.GetGroundHit(out hitFL);

        // A slip of 10 gives volume 0.5. Below a slip of 5 the volume fades by the step time each
        // call.
        if (Mathf.Abs(hitRR.sidewaysSlip) > 5)
        {
            skidAudio.volume = Mathf.Abs(hitRR.sidewaysSlip) / 20;
        }
        else
            skidAudio.volume -= Time.deltaTime;


        // While the handbrake is held its brake torques replace the reverse-braking ones; released,
        // the rear wheels keep those.
        if (Input.GetButton("Jump"))
        {
            Wheel_RL.brakeTorque = Brake;
            Wheel_RR.brakeTorque = Brake;

            Wheel_FL.brakeTorque = Brake / 2;
            Wheel_FR.brakeTorque = Brake / 2;


            // Rear grip drops to handbrakeStiffness and front grip to twice that, so the rear
            // slides out first.
            RLcurve.stiffness = handbrakeStiffness;
            RRcurve.stiffness = handbrakeStiffness;


            FLcurve.stiffness = handbrakeStiffness * 2;
            FRcurve.stiffness = handbrakeStiffness * 2;
        }
        else
        {
            // Only the front brakes are cleared here, leaving the rear ones as the reverse-braking
            // block set them.
            Wheel_FL.brakeTorque = 0;
            Wheel_FR.brakeTorque = 0;

            RLcurve.stiffness = defStiffness;
            RRcurve.stiffness = defStiffness;

            FLcurve.stiffness = defStiffness2;
            FRcurve.stiffness = defStiffness2;
        }

        // Writes the edited copies back. Without this, none of the stiffness changes take effect.
        Wheel_RL.sidewaysFriction = RLcurve;
        Wheel_RR.sidewaysFriction = RRcurve;
        Wheel_FL.sidewaysFriction = FLcurve;
        Wheel_FR.sidewaysFriction = FRcurve;

    }

    /// <summary>
    /// Only Stationary and Ended touches act, so a Moved or Began touch changes nothing. When
    /// several touches set motorInput in one step, the last one processed wins.
    /// </summary>
    void AndroidControlling()
    {
        //----Motor Controller----/
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Stationary)    //If finger is held
            {
                if (gasPedal.HitTest(touch.position))  //Gas Pedal
                    motorInput = +1;
            }
            else if (touch.phase == TouchPhase.Ended) //Or finger has touch and then ended
            {
                if (gasPedal.HitTest(touch.position))
                    motorInput = 0;
            }


            if (touch.phase == TouchPhase.Stationary)    //Brake pedal held
            {
                if (brakePedal.HitTest(touch.position))  //Brake pedal
                    motorInput = -1;
            }
            else if (touch.phase == TouchPhase.Ended) //Or finger has touch and then ended
            {
                if (brakePedal.HitTest(touch.position))
                    motorInput = 0;
            }


            //----Turn Controller----/
            if (touch.phase == TouchPhase.Stationary)    //If finger is held
            {
                if (leftArrow.HitTest(touch.position))  //Left arrow
                {
                    // While the arrow is held, steering moves by SteerAngle × step × 10: with 15°
                    // and 0.02 s that is 3° per step. It stops once past the limit, so it can end
                    // up to one increment beyond it, for example at -17° after starting from -14°.
                    if (Wheel_FL.steerAngle > -SteerAngle && Wheel_FR.steerAngle > -SteerAngle)
                    {
                        Wheel_FL.steerAngle -= SteerAngle * Time.deltaTime * 10;
                        Wheel_FR.steerAngle -= SteerAngle * Time.deltaTime * 10;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended) //Or finger has touch and then ended
            {
                if (leftArrow.HitTest(touch.position))
                {
                    // Releasing an arrow recentres the wheels at once rather than easing back.
                    Wheel_FL.steerAngle = 0;
                    Wheel_FR.steerAngle = 0;
                }
            }

            if (touch.phase == TouchPhase.Stationary)    //If finger is held
            {
                if (rightArrow.HitTest(touch.position))  //Right arrow
                {
                    if (Wheel_FL.steerAngle < SteerAngle && Wheel_FR.steerAngle < SteerAngle)
                    {
                        Wheel_FL.steerAngle += SteerAngle * Time.deltaTime * 10;
                        Wheel_FR.steerAngle += SteerAngle * Time.deltaTime * 10;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended) //Or finger has touch and then ended
            {
                if (rightArrow.HitTest(touch.position))
                {
                    Wheel_FL.steerAngle = 0;
                    Wheel_FR.steerAngle = 0;
                }
            }
        }
    }

    /// <summary>
    /// Shifts only at the RPM limits, and keeps the current gear when no ratio qualifies. The
    /// search uses Wheel_FL.rpm alone, while EngineRPM sums both front wheels.
    /// </summary>
    void ShiftGears()
    {
        int AppropriateGear = CurrentGear;

        // Upshift takes the lowest index that brings one wheel's RPM under half the maximum. With
        // ratios [4, 3, 2, 1.5], 600 wheel rpm and a 3000 maximum, the products are 2400, 1800 and
        // 1200, so gear 2 is chosen.
        if (EngineRPM >= MaxEngineRPM)
        {
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (Wheel_FL.rpm * GearRatio[i] < MaxEngineRPM / 2)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }

        // Downshift scans from the highest index and takes the first whose product exceeds
        // MinEngineRPM. At 200 wheel rpm with a 1000 minimum, none of the ratios above qualifies,
        // so the gear stays.
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (Wheel_FL.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }
    }


    /// <summary>
    /// Casts down from each collider's centre across suspension travel plus radius. On a hit the
    /// mesh sits one radius above the contact point; otherwise it hangs at full suspension
    /// extension.
    /// </summary>
    void WheelAlign()
    {
        RaycastHit hit;
        Vector3 wheelPosition = Wheel_FL.transform.TransformPoint(Wheel_FL.center);
        if (Physics.Raycast(wheelPosition, -Wheel_FL.transform.up, out hit, Wheel_FL.suspensionDistance + Wheel_FL.radius))
        {
            FrontLeftWheelT.transform.position = hit.point + (Wheel_FL.transform.up * Wheel_FL.radius);
        }
        else
        {
            FrontLeftWheelT.transform.position = wheelPosition - (Wheel_FL.transform.up * Wheel_FL.suspensionDistance);
        }
        FrontLeftWheelT.transform.rotation = Wheel_FL.transform.rotation * Quaternion.Euler(RotationValueFL, Wheel_FL.steerAngle, 0);
        // rpm × 6 is degrees per second, since 360 / 60 = 6: at 100 rpm and a 0.02 s step the
        // wheel turns 12°.
        RotationValueFL += Wheel_FL.rpm * 6 * Time.deltaTime;
        WheelHit hit1;
        Wheel_FL.GetGroundHit(out hit1);



        wheelPosition = Wheel_FR.transform.TransformPoint(Wheel_FR.center);
        if (Physics.Raycast(wheelPosition, -Wheel_FR.transform.up, out hit, Wheel_FR.suspensionDistance + Wheel_FR.radius))
        {
            FrontRightWheelT.transform.position = hit.point + (Wheel_FR.transform.up * Wheel_FR.radius);
        }

        else
        {
            FrontRightWheelT.transform.position = wheelPosition - (Wheel_FR.transform.up * Wheel_FR.suspensionDistance);
        }

        FrontRightWheelT.transform.rotation = Wheel_FR.transform.rotation * Quaternion.Euler(RotationValueFR, Wheel_FR.steerAngle, 0);
        RotationValueFR += Wheel_FR.rpm * 6 * Time.deltaTime;
        Wheel_FR.GetGroundHit(out hit1);



        wheelPosition = Wheel_RL.transform.TransformPoint(Wheel_RL.center);
        if (Physics.Raycast(wheelPosition, -Wheel_RL.transform.up, out hit, Wheel_RL.suspensionDistance + Wheel_RL.radius))
        {
            RearLeftWheelT.transform.position = hit.point + (Wheel_RL.transform.up * Wheel_RL.radius);
        }
        else
        {
            RearLeftWheelT.transform.position = wheelPosition - (Wheel_RL.transform.up * Wheel_RL.suspensionDistance);
        }

        // The rear-left mesh takes no steering yaw.
        RearLeftWheelT.transform.rotation = Wheel_RL.transform.rotation * Quaternion.Euler(RotationValueRL, 0, 0);
        RotationValueRL += Wheel_RL.rpm * 6 * Time.deltaTime;
        Wheel_RL.GetGroundHit(out hit1);



        wheelPosition = Wheel_RR.transform.TransformPoint(Wheel_RR.center);
        if (Physics.Raycast(wheelPosition, -Wheel_RR.transform.up, out hit, Wheel_RR.suspensionDistance + Wheel_RR.radius))
        {
            RearRightWheelT.transform.position = hit.point + (Wheel_RR.transform.up * Wheel_RR.radius);
        }
        else
        {
            RearRightWheelT.transform.position = wheelPosition - (Wheel_RR.transform.up * Wheel_RR.suspensionDistance);
        }
        RearRightWheelT.transform.rotation = Wheel_RR.transform.rotation * Quaternion.Euler(RotationValueRR, Wheel_RR.steerAngle, 0);
        RotationValueRR += Wheel_RR.rpm * 6 * Time.deltaTime;
        Wheel_RR.GetGroundHit(out hit1);
    }

    /// <summary>
    /// The buttons act through defStiffness and defStiffness2, which FixedUpdate writes to all four
    /// wheels on every step the handbrake is up.
    /// </summary>
    void OnGUI()
    {
        WheelFrictionCurve RLcurve = Wheel_RL.sidewaysFriction;
        WheelFrictionCurve RRcurve = Wheel_RR.sidewaysFriction;



        if (demoGUI)
        {
            // "Drift" sets every default stiffness to 0.1 and torque to 2000, and "Normal" sets
            // 0.2 and 1000. Neither restores the values captured in Start.
            if (GUI.Button(new Rect(20, 50, 200, 40), "Drift"))
            {
                defStiffness = 0.1f;
                defStiffness2 = 0.1f;
                RLcurve.stiffness = 0.1f;
                RRcurve.stiffness = 0.1f;
                EngineTorque = 2000;
            }

            if (GUI.Button(new Rect(20, 120, 200, 40), "Normal"))
            {
                defStiffness = 0.2f;
                defStiffness2 = 0.2f;
                RLcurve.stiffness = 0.2f;
                RRcurve.stiffness = 0.2f;
                EngineTorque = 1000;
            }
        }
    }

    /// <summary>
    /// Every wheel whose sideways slip exceeds 5 spawns one SlipPrefab at its contact point, so up
    /// to four per call and 80 per second.
    /// </summary>
    void SmokeInstantiateRate()
    {
        WheelHit hitRR;
        WheelHit hitRL;

        WheelHit hitFR;
        WheelHit hitFL;

        Wheel_RR.GetGroundHit(out hitRR);
        Wheel_RL.GetGroundHit(out hitRL);
        Wheel_FR.GetGroundHit(out hitFR);
        Wheel_FL.GetGroundHit(out hitFL);

        if (SlipPrefab)
        {
            if (Mathf.Abs(hitRR.sidewaysSlip) > 5)
            {
                Instantiate(SlipPrefab, hitRR.point, Quaternion.identity);
            }
            if (Mathf.Abs(hitRL.sidewaysSlip) > 5)
            {
                Instantiate(SlipPrefab, hitRL.point, Quaternion.identity);
            }
            if (Mathf.Abs(hitFR.sidewaysSlip) > 5)
            {
                Instantiate(SlipPrefab, hitFR.point, Quaternion.identity);
            }
            if (Mathf.Abs(hitFL.sidewaysSlip) > 5)
            {
                Instantiate(SlipPrefab, hitFL.point, Quaternion.identity);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            // Random.Range with int arguments excludes the upper bound, so any clip index from 0
            // to Length - 1 can be picked. Play restarts a clip that is still sounding.
            if (collision.relativeVelocity.magnitude > crashSoundLimit)
            {
                crashAudio.audio.clip = crashClips[Random.Range(0, crashClips.Length)];
                crashAudio.audio.Play();
            }
        }
    }
}

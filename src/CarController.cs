/*
 * Moves the car forward along world Z by adding addgas to its position every physics step, and
 * steers it sideways by easing its X toward SteerHelper, which the left and right input flags
 * shift. Update copies those flags from spiel and rebuilds the gear tables from HIGHSPEED;
 * FixedUpdate then measures speed and speedy from the last position, applies throttle, brake or
 * coasting to addgas, tilts the body and starts or stops skids. EngineSound picks the gear that
 * sets pitch and gates throttle through the engine volume. Touching objects named "car" spawns a
 * loose clone, moves the hit object's parent 500 units ahead in Z and sets addgas to 0.4.
 */
using System;
using UnityEngine;

[Serializable]
public class CarController : MonoBehaviour
{
    public string INFO = "VERKEHRSDICHTE_EINSTELLEN_IN_CARAIXJS";

    /// <summary>
    /// Scales each steering step in bewegen; startskid also refuses when lateral speed is below 0.7
    /// of this (0.28 at 0.4).
    /// </summary>
    public float lenkfaktor = 0.4f;

    /// <summary>
    /// Throttle stops adding once addgas reaches this, gearRatio 0 to 4 are fractions of it, and
    /// 0.4 of it (0.44 at 1.1) is the speedy above which crashes explode and braking smokes.
    /// </summary>
    public float HIGHSPEED = 1.1f;

    /// <summary>
    /// Throttle adds to addgas only while speedy is below this value.
    /// </summary>
    public float STOP_SPEED_DROSSEL = 1f;

    public float BESCHLEUNIGUNG = 0.001f;

    public float BREMSE = 0.001f;

    public UnityEngine.UI.Text anzeigespeed;

    public float lenkeinschlag = 0.5f;

    public float autofederneigung = 0.5f;

    public float gasbremscarrotation = 0.06f;

    /// <summary>
    /// Lerp weight per physics step is deltaTime times this; at 0.02 s that is 0.18 of the
    /// remaining gap.
    /// </summary>
    public int steer_smooth_factor = 9;

    private int ldown;

    private int rdown;

    /// <summary>
    /// Start sets the lateral bounds to start X plus and minus this; with Awake zeroing the
    /// position they are 9 and -9 unless the object moves before Start.
    /// </summary>
    private int clamp = 9;

    public Transform SteerHelper;

    private float lclamp;

    private float rclamp;

    public Transform reifenvl;

    public Transform reifenvr;

    public Transform reifenhl;

    public Transform reifenhr;

    public GameObject rauch;

    public GameObject explosion1;

    public GameObject FrontLeftSkid;

    public GameObject RearLeftSkid;

    public GameObject FrontRightSkid;

    public GameObject skidhr;

    public GameObject crashsound;

    public GameObject skidsound;

    public GameObject brakesound;

    private float PITCHFAKTOR = 0.3f;

    /// <summary>
    /// Recomputed every Update as half of gearRatio[0], clamped to 0.3–0.4; at HIGHSPEED 1.1 that
    /// is 0.187, so 0.3.
    /// </summary>
    private float MINSPEED;

    public float[] gearRatio;

    public float[] gearacceleration;

    public Vector3 startposc;

    private bool carcollision;

    public int frameCount;

    public float frameTimer;

    public float fps;

    /// <summary>
    /// Number of FPS samples per second; 4 means a new value every 0.25 s.
    /// </summary>
    public float updateRate = 4;

    private Vector3 lastPosition = Vector3.zero;

    /// <summary>
    /// Last steering direction from bewegen; its sign picks the tilt direction and whether the left
    /// (1) or right (2) wheels skid.
    /// </summary>
    private int richtungl = 1;

    private int angestossen;

    /// <summary>
    /// Z distance the car is pushed each physics step; every throttle, brake and crash rule edits
    /// this value.
    /// </summary>
    private float addgas = 0.1f;

    public float speed;

    /// <summary>
    /// Forward rate from the Z change, written only when positive, so it keeps its last positive
    /// value while the car stands still or is pushed back.
    /// </summary>
    public float speedy;

    public Quaternion wohinrotieren;

    /// <summary>
    /// Transforms pulled back 9200 units in Z once the car is more than 9200 from the origin.
    /// </summary>
    public Transform[] FLOATPROB;

    public bool t_extraskidfloatingprobstop;

    public float SpareValue;

    /// <summary>
    /// Gear index set by EngineSound; letztergang keeps the previous one so an upshift can be
    /// detected.
    /// </summary>
    private int gang;

    private int letztergang;

    public virtual void Awake()
    {
        transform.position = Vector3.zero;
        // Scene lookups by name replace whatever was assigned in the Inspector.
        skidsound = GameObject.Find("skidsound");
        brakesound = GameObject.Find("brakesound");
    }

    public virtual void Start()
    {
        Screen.fullScreen = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        startposc = transform.position;
        // Bounds hold for the whole run; they are not updated if the car later moves.
        lclamp = transform.position.x + clamp;
        rclamp = transform.position.x - clamp;
    }

    public virtual void OnCollisionStay(Collision hit)
    {
        if (hit.collider.gameObject.name == "car")
        {
            print(hit.collider.gameObject.name);
            Transform clone = null;
            // Without a sibling named "car" under the hit object's parent the method returns
            // before any effect.
            if (hit.collider.gameObject.transform.parent.Find("car") == null)
                return;
            // The clone appears one unit further in Z than that sibling and takes the hit object's
            // rotation.
            Vector3 clonepos = new Vector3(hit.collider.gameObject.transform.parent.Find("car").transform.position.x, hit.collider.gameObject.transform.parent.Find("car").transform.position.y, hit.collider.gameObject.transform.parent.Find("car").transform.position.z + 1);
            clone = UnityEngine.Object.Instantiate(hit.collider.gameObject.transform.parent.Find("car"), clonepos, hit.collider.gameObject.transform.rotation);
            // Moving the parent carries the hit car and its siblings 500 units ahead, so it no
            // longer touches this car.
            float movedParentZ = hit.collider.gameObject.transform.parent.position.z + 500;
            Vector3 movedParentPos = hit.collider.gameObject.transform.parent.position;
            movedParentPos.z = movedParentZ;
            hit.collider.gameObject.transform.parent.position = movedParentPos;
            clone.GetComponent<Collider>().enabled = true;
            clone.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // The clone can only slide in X and rotate, and is removed after 15 seconds.
            clone.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
            UnityEngine.Object.Destroy(clone.gameObject, 15);
            carcollision = true;
            addgas = 0.4f;
            crashsound.GetComponent<AudioSource>().Play();
            int i = 0;
            ContactPoint[] contacts = hit.contacts;
            // Each contact point gets an explosion (removed after 3 s) when speedy exceeds 0.4 of
            // HIGHSPEED, otherwise a smoke object that is not removed here.
            for (int len = contacts.Length; i < len; i++)
                if (speedy > HIGHSPEED * 0.4f)
                {
                    GameObject rauchobjekt = UnityEngine.Object.Instantiate(explosion1, contacts[i].point, Quaternion.identity);
                    UnityEngine.Object.Destroy(rauchobjekt, 3);
                }
                else
                    UnityEngine.Object.Instantiate(rauch, contacts[i].point, Quaternion.identity);
        }
        // Runs on every physics step of contact, so addgas can lose 0.4 on each step while speedy
        // stays above 0.7.
        if (hit.collider.gameObject.name == "car(Clone)")
        {
            carcollision = true;
            if (speedy > 0.7f)
                addgas -= 0.4f;
        }
        else
            carcollision = false;
    }

    public virtual void OnCollisionExit(Collision hit)
    {
        carcollision = false;
    }

    public virtual void Update()
    {
        // Wheel spin in degrees per second; at speedy 0.5 it is 1000.
        float drehungrad = 500 + speedy * 1000;
        reifenvl.transform.Rotate(Vector3.right * Time.deltaTime * drehungrad);
        reifenvr.transform.Rotate(Vector3.right * Time.deltaTime * drehungrad);
        reifenhl.transform.Rotate(Vector3.right * Time.deltaTime * drehungrad);
        reifenhr.transform.Rotate(Vector3.right * Time.deltaTime * drehungrad);
        // Throttle multipliers per gear, rebuilt every frame: 0.8, 0.3, 0.2, 0.1, 0.08, 0.058.
        gearacceleration = new float[6];
        gearacceleration[0] = 0.8f;
        gearacceleration[1] = 0.8f - 0.5f;
        gearacceleration[2] = gearacceleration[1] - 0.1f;
        gearacceleration[3] = gearacceleration[2] - 0.1f;
        gearacceleration[4] = gearacceleration[3] - 0.02f;
        gearacceleration[5] = gearacceleration[4] - 0.022f;
        // Upper speedy limit of each gear; at 1.1 they are 0.374, 0.572, 0.748, 0.88 and 0.968,
        // with 5 closing the top gear. gearRatio needs at least six entries before this runs.
        gearRatio[0] = 0.34f * HIGHSPEED;
        gearRatio[1] = 0.52f * HIGHSPEED;
        gearRatio[2] = 0.68f * HIGHSPEED;
        gearRatio[3] = 0.8f * HIGHSPEED;
        gearRatio[4] = 0.88f * HIGHSPEED;
        gearRatio[5] = 5;
        // Copied here but consumed in FixedUpdate, so steering uses the flags from the latest
        // rendered frame.
        ldown = spiel.ldown;
        rdown = spiel.rdown;
        MINSPEED = Mathf.Clamp(gearRatio[0] / 2, 0.3f, 0.4f);
        anzeigespeed.text = " Speed : " + speedy + "\n FPS " + CalculateFps() + "\n audio vol " + GetComponent<AudioSource>().volume + "\n gang " + gang + "\n addgas " + addgas + "\n gearratio aktueller gang " + gearRatio[gang] + "\n audio pitch " + GetComponent<AudioSource>().pitch;
    }

    public virtual float CalculateFps()
    {
        // Called once per Update through the speed text, so it counts frames.
        frameCount++;
        frameTimer += Time.deltaTime;
        if (frameTimer > 1 / updateRate)
        {
            this.fps = frameCount / frameTimer;
            frameCount = 0;
            // Subtracting the window instead of zeroing keeps the overshoot; 16 frames in 0.27 s
            // give 59.3 fps and leave 0.02 s.
            frameTimer -= 1 / updateRate;
        }
        return this.fps;
    }

    public virtual void floatingproblemz()
    {
        // Distance counts all three axes from the world origin.
        float distance = Vector3.Distance(transform.position, Vector3.zero);
        if (distance > 9200)
        {
            int i = 0;
            Transform[] floatTargets = FLOATPROB;
            for (int len = floatTargets.Length; i < len; i++)
            {
                // Skids are stopped before and after each move so trails don't draw a streak
                // across the 9200-unit jump, and the coroutine blocks startskid for half a second;
                // the car itself shifts only if its transform is listed.
                stopskid();
                StartCoroutine_Auto(extraskidfloatingprobstop());
                float shiftedZ = floatTargets[i].transform.position.z - 9200;
                Vector3 shiftedPos = floatTargets[i].transform.position;
                shiftedPos.z = shiftedZ;
                floatTargets[i].transform.position = shiftedPos;
                stopskid();
            }
        }
    }

    public virtual System.Collections.IEnumerator extraskidfloatingprobstop()
    {
        t_extraskidfloatingprobstop = true;
        yield return new WaitForSeconds(0.5f);
        t_extraskidfloatingprobstop = false;
    }

    public virtual void stopskid()
    {
        ((TrailRenderer)FrontLeftSkid.GetComponent(typeof(TrailRenderer))).time = 0;
        ((TrailRenderer)RearLeftSkid.GetComponent(typeof(TrailRenderer))).time = 0;
        ((TrailRenderer)FrontRightSkid.GetComponent(typeof(TrailRenderer))).time = 0;
        ((TrailRenderer)skidhr.GetComponent(typeof(TrailRenderer))).time = 0;
        skidsound.GetComponent<AudioSource>().volume = 0;
    }

    /// <summary>
    /// Draws skids only outside the post-shift pause, with speedy at least 0.6 and lateral speed at
    /// least 0.7 of lenkfaktor; it runs every qualifying physics step, adding two smoke objects
    /// each time.
    /// </summary>
    public virtual void startskid(int seite)
    {
        if (t_extraskidfloatingprobstop)
            return;
        if (speedy < 0.6f)
            return;
        if (speed < lenkfaktor * 0.7f)
            return;
        skidsound.GetComponent<AudioSource>().volume = 1;
        if (seite == 1)
        {
            ((TrailRenderer)FrontLeftSkid.GetComponent(typeof(TrailRenderer))).time = 0.5f;
            ((TrailRenderer)RearLeftSkid.GetComponent(typeof(TrailRenderer))).time = 0.5f;
            UnityEngine.Object.Instantiate(rauch, reifenvl.transform.position, Quaternion.identity);
            UnityEngine.Object.Instantiate(rauch, reifenhl.transform.position, Quaternion.identity);
        }
        if (seite == 2)
        {
            ((TrailRenderer)FrontRightSkid.GetComponent(typeof(TrailRenderer))).time = 0.5f;
            ((TrailRenderer)skidhr.GetComponent(typeof(TrailRenderer))).time = 0.5f;
            UnityEngine.Object.Instantiate(rauch, reifenvr.transform.position, Quaternion.identity);
            UnityEngine.Object.Instantiate(rauch, reifenhr.transform.position, Quaternion.identity);
        }
    }

    public virtual void FixedUpdate()
    {
        // Gear and sound are set first, steering input then shifts the helper, speed is measured
        // against the previous step, and only afterwards is the car moved.
        floatingproblemz();
        EngineSound();
        if (ldown == 1)
            if (transform.position.x < lclamp)
                bewegen(1);
        if (rdown == 1)
            if (transform.position.x > rclamp)
                bewegen(-1);
        Vector3 xposyzpos = new Vector3(transform.position.x, 0, 0);
        Vector3 lastPosyzpos = new Vector3(lastPosition.x, 0, 0);
        this.speed = (xposyzpos - lastPosyzpos).magnitude;
        Vector3 carcurrentpos = new Vector3(0, 0, transform.position.z);
        Vector3 lastcarcurrentpos = new Vector3(0, 0, lastPosition.z);
        // Scaling by 0.02/deltaTime makes speedy equal the raw Z change per step at the 0.02 s
        // fixed step, roughly the previous step's addgas, e.g. 0.5.
        float Letztenframeanderi = (carcurrentpos.z - lastcarcurrentpos.z) / Time.deltaTime * 0.02f;
        if (Letztenframeanderi > 0)
            this.speedy = Letztenframeanderi;
        lastPosition = transform.position;
        float drivenZ = transform.position.z + addgas;
        Vector3 drivenPos = transform.position;
        drivenPos.z = drivenZ;
        transform.position = drivenPos;
        float steeredX = Mathf.Lerp(transform.position.x, SteerHelper.transform.position.x, Time.deltaTime * steer_smooth_factor);
        Vector3 steeredPos = transform.position;
        steeredPos.x = steeredX;
        transform.position = steeredPos;
        float carrotiongotox = 0;
        float acceleration = 0;
        if (spiel.gasdown == 1)
        {
            // After an upshift volume drops to 0.7 and climbs 0.01 per step, so throttle pauses
            // for about 30 steps; in gear 0 each step adds 0.001 × 0.8 = 0.0008.
            if (GetComponent<AudioSource>().volume > 0.99f)
            {
                if (STOP_SPEED_DROSSEL > speedy)
                {
                    carrotiongotox = gasbremscarrotation * -1;
                    if (addgas < HIGHSPEED)
                        acceleration = BESCHLEUNIGUNG;
                    float gearFactor = gearacceleration[gang];
                    addgas = addgas + acceleration * gearFactor;
                }
            }
        }
        // Braking lowers addgas by BREMSE per step but never starts at or below MINSPEED; above
        // 0.4 of HIGHSPEED all four wheels smoke.
        if (spiel.brdown == 1)
            if (addgas > MINSPEED)
            {
                carrotiongotox = gasbremscarrotation;
                addgas = addgas - BREMSE;
                if (speedy > HIGHSPEED * 0.4f)
                {
                    UnityEngine.Object.Instantiate(rauch, reifenvl.transform.position, Quaternion.identity);
                    UnityEngine.Object.Instantiate(rauch, reifenvr.transform.position, Quaternion.identity);
                    UnityEngine.Object.Instantiate(rauch, reifenhl.transform.position, Quaternion.identity);
                    UnityEngine.Object.Instantiate(rauch, reifenhr.transform.position, Quaternion.identity);
                    brakesound.GetComponent<AudioSource>().volume = 1;
                }
                else
                {
                    brakesound.GetComponent<AudioSource>().volume = 0;
                }
            }
        if (spiel.brdown == 0)
            brakesound.GetComponent<AudioSource>().volume = 0;
        // Coasting decays addgas by 0.0001 per step and raises anything below MINSPEED back to it.
        if (spiel.brdown == 0)
            if (spiel.gasdown == 0)
            {
                carrotiongotox = 0;
                if (addgas > MINSPEED)
                    addgas = addgas - 0.0001f;
                if (addgas < MINSPEED)
                    addgas = MINSPEED;
            }
        // Angles are radians: pitch ±gasbremscarrotation from throttle or brake, yaw and roll
        // proportional to lateral speed in the steering direction; Slerp closes 15% of the gap
        // each step.
        wohinrotieren = Quaternion.EulerAngles(new Vector3(carrotiongotox, speed * lenkeinschlag * richtungl, speed * autofederneigung * richtungl));
        transform.rotation = Quaternion.Slerp(transform.rotation, wohinrotieren, 0.15f);
        // Above 0.35 lateral speed the side from richtungl skids; otherwise every trail and the
        // skid sound are cleared.
        if (speed > 0.35f)
        {
            if (richtungl > 0)
                startskid(1);
            if (richtungl < 0)
                startskid(2);
        }
        else
            stopskid();
    }

    public virtual void bewegen(int richtung)
    {
        richtungl = richtung;
        // Step is lenkfaktor × clamp01(speedy × 1.5): full at speedy 0.667 or more, 0.4 × 0.3 =
        // 0.12 at speedy 0.2.
        float helperX = SteerHelper.transform.position.x + richtung * (lenkfaktor * Mathf.Clamp01(speedy * 1.5f));
        Vector3 helperPos = SteerHelper.transform.position;
        helperPos.x = helperX;
        SteerHelper.transform.position = helperPos;
    }

    public virtual void EngineSound()
    {
        gang = 0;
        // Chooses the first gear whose limit exceeds speedy; at speedy 0.6 with HIGHSPEED 1.1 that
        // is gear 2.
        for (; gang < gearRatio.Length; gang++)
            if (gearRatio[gang] > speedy)
            {
                break;
            }
        float lowerGearSpeed = 0;
        float upperGearSpeed = 0;
        if (gang == 0)
            lowerGearSpeed = 0;
        else lowerGearSpeed = gearRatio[gang - 1];
        upperGearSpeed = gearRatio[gang];
        // Position within the gear from 0 to 1; gear 2 at 0.6 gives (0.6 − 0.572) / 0.176 ≈ 0.16.
        float geschw = (speedy - lowerGearSpeed) / (upperGearSpeed - lowerGearSpeed);
        if (gang > letztergang)
        {
            GetComponent<AudioSource>().volume = 0.7f;
            print("ss");
        }
        letztergang = gang;
        // While volume recovers, pitch falls 0.01 per step; once full, pitch is 0.65 × geschw +
        // (gang + 1) × 0.3, about 1.0 in the example above.
        if (GetComponent<AudioSource>().volume < 1)
        {
            GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume + 0.01f;
            GetComponent<AudioSource>().pitch = GetComponent<AudioSource>().pitch - 0.01f;
        }
        else
        {
            GetComponent<AudioSource>().pitch = 0.65f * geschw + (gang + 1) * PITCHFAKTOR;
        }
    }
}

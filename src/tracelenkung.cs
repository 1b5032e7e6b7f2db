/*
 * Drives the player car forward along z and handles its steering, scoring, damage and audio. Pedal
 * and steer flags come from the static spiel class: Update copies the steer flags and rebuilds the
 * gear tables, and FixedUpdate then moves the car by addgas per step, eases its x toward
 * steerHelper, derives speed and speedy from the last position, and sets tilt, brake lights and
 * skid marks. Hitting an object named car spawns a loose copy, moves the original 500 units ahead,
 * throttles speed and drains the health scrollbar. An empty bar ends the game in Update. Past 9200
 * units from the origin, the listed transforms are pulled back along z.
 */
using System.Collections;

[System.Serializable]
public class tracelenkung : UnityEngine.MonoBehaviour
{
	public string INFO = "VERKEHRSDICHTE_EINSTELLEN_IN_CARAIXJS";
	/// <summary>
	/// Lateral distance steerHelper moves per fixed step at full steering authority; 0.7 times it
	/// is also the minimum lateral speed for skid marks.
	/// </summary>
	public float lenkfaktor = 0.4f;
	/// <summary>
	/// Gas adds speed only while addgas is below this. It also scales the gear thresholds rebuilt
	/// in Update: 1.1 gives 0.374, 0.572, 0.748, 0.88 and 0.968.
	/// </summary>
	public float HIGHSPEED = 1.1f;
	/// <summary>
	/// Gas only accelerates and tilts the car while speedy is below this value.
	/// </summary>
	public float STOP_SPEED_DROSSEL = 1f;
	/// <summary>
	/// Added per fixed step, scaled by the current gear's gearacceleration entry.
	/// </summary>
	public float BESCHLEUNIGUNG = 0.001f;
	public float BREMSE = 0.001f;
	public UnityEngine.UI.Text anzeigespeed;
	public UnityEngine.UI.Text anzeigescore;
	public UnityEngine.UI.Scrollbar health;
	public float lenkeinschlag = 0.5f;
	public float autofederneigung = 0.5f;
	public float gasbremscarrotation = 0.06f;
	/// <summary>
	/// Multiplier on deltaTime for the x lerp toward steerHelper; 9 at a 0.02 s step closes 18% of
	/// the gap per step.
	/// </summary>
	public int steer_smooth_factor = 9;
	private int ldown;
	private int rdown;
	private int clamp = 9;
	public UnityEngine.Transform steerHelper;
	private float lclamp;
	private float rclamp;
	public UnityEngine.Transform reifenvl;
	public UnityEngine.Transform reifenvr;
	public UnityEngine.Transform reifenhl;
	public UnityEngine.Transform reifenhr;
	public UnityEngine.GameObject rauch;
	public UnityEngine.GameObject explosion1;
	public UnityEngine.GameObject skidvl;
	public UnityEngine.GameObject skidhl;
	public UnityEngine.GameObject skidvr;
	public UnityEngine.GameObject skidhr;
	public UnityEngine.GameObject crashsound;
	public UnityEngine.GameObject skidsound;
	public UnityEngine.GameObject brakesound;
	private float PITCHFAKTOR = 0.3f;
	/// <summary>
	/// Floor for addgas while coasting, and the level at or below which the brake stops acting; set
	/// in Update.
	/// </summary>
	private float MINSPEED;
	/// <summary>
	/// Update writes indices 0 to 5, so the assigned array needs at least six entries.
	/// </summary>
	public float[] gearRatio;
	public float[] gearacceleration;
	public UnityEngine.Vector3 startposc;
	public UnityEngine.LensFlare bremslicht1;
	public UnityEngine.LensFlare bremslicht2;
	/// <summary>
	/// Seconds since the last health deduction; damage is applied only once it exceeds 1.
	/// </summary>
	public float crashtmr;
	private bool carcollision;
	private int pointsx;
	public UnityEngine.GUISkin Skin;
	public int frameCount;
	public float dt;
	public float fps;
	public float updateRate = 4f;
	private UnityEngine.Vector3 lastPosition = UnityEngine.Vector3.zero;
	/// <summary>
	/// Last steering direction, 1 or -1; picks the side for yaw, roll and skid marks.
	/// </summary>
	private int richtungl = 1;
	private int angestossen;
	/// <summary>
	/// Forward distance moved per fixed step; gas, brake, coasting and collisions all change it.
	/// </summary>
	private float addgas = 0.1f;
	/// <summary>
	/// Lateral distance moved in the last fixed step.
	/// </summary>
	public float speed;
	/// <summary>
	/// Forward movement per step, normalised to a 0.02 s step; drives gears, wheel spin, the speed
	/// display and crash severity.
	/// </summary>
	public float speedy;
	public UnityEngine.Quaternion wohinrotieren;
	public UnityEngine.Transform[] FLOATPROB;
	public bool t_extraskidfloatingprobstop;
	public float Impulse;
	/// <summary>
	/// Current gear index, set in EngineSound and read by acceleration and scoring.
	/// </summary>
	private int gang;
	private int letztergang;
	/// <summary>
	/// Drops to 0.7 after an upshift and climbs back to 1; below 0.99 it suppresses the gas tilt.
	/// </summary>
	private float audioshift = 1;
	/// <summary>
	/// Brake light flares are taken only when children 1 and 2 are both named bremslichtmain;
	/// otherwise FixedUpdate's checks on these fields skip the lights.
	/// </summary>
	public virtual void Awake() {
		if (this.transform.childCount >= 3 && this.transform.GetChild(1).name == "bremslichtmain" && this.transform.GetChild(2).name == "bremslichtmain") {
			this.bremslicht1 = (UnityEngine.LensFlare) this.transform.GetChild(1).GetComponent("LensFlare");
			this.bremslicht2 = (UnityEngine.LensFlare) this.transform.GetChild(2).GetComponent("LensFlare");
		}
		this.transform.position = UnityEngine.Vector3.zero;
		this.skidsound = UnityEngine.GameObject.Find("skidsound");
		this.brakesound = UnityEngine.GameObject.Find("brakesound");
		this.health = (UnityEngine.UI.Scrollbar) UnityEngine.GameObject.Find("Canvas/HEALTH").GetComponent("Scrollbar");
		// Health is filled now and again 0.7 seconds later through Invoke by method name.
		this.starthe();
		this.Invoke("starthe", 0.7f);
	}
	public virtual void starthe() {
		this.health.size = 1;
	}
	public virtual void Start() {
		UnityEngine.Screen.fullScreen = true;
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
		this.startposc = this.transform.position;
		// lclamp and rclamp lie clamp units either side of the start x, which Awake has set to
		// zero.
		this.lclamp = this.transform.position.x + this.clamp;
		this.rclamp = this.transform.position.x - this.clamp;
	}
	/// <summary>
	/// Unity runs this message as a coroutine, so the 0.5 second wait below delays the damage
	/// without blocking physics. Contacts are ignored whenever the time scale is not exactly 1.
	/// </summary>
	public virtual IEnumerator OnCollisionStay(UnityEngine.Collision hit) {
		if (UnityEngine.Time.timeScale != 1) {
			yield break;
		}
		if (hit.collider.gameObject.name == "car") {
			UnityEngine.Transform clone = null;
			// The hit object's parent must hold a child named car, and that child is the one
			// copied.
			if (hit.collider.gameObject.transform.parent.Find("car") == null) {
				yield break;
			}
			// The copy appears 1 unit ahead in z with the hit car's rotation, while the parent
			// holding the original jumps 500 units further along z.
			UnityEngine.Vector3 clonepos = new UnityEngine.Vector3(hit.collider.gameObject.transform.parent.Find("car").transform.position.x, hit.collider.gameObject.transform.parent.Find("car").transform.position.y, hit.collider.gameObject.transform.parent.Find("car").transform.position.z + 1);
			clone = UnityEngine.Object.Instantiate(hit.collider.gameObject.transform.parent.Find("car"), clonepos, hit.collider.gameObject.transform.rotation);
			float movedParentZ = hit.collider.gameObject.transform.parent.position.z + 500;
			UnityEngine.Vector3 movedParentPos = hit.collider.gameObject.transform.parent.position;
			movedParentPos.z = movedParentZ;
			hit.collider.gameObject.transform.parent.position = movedParentPos;
			// These constraints let the copy slide in x and z and spin only about y; it is
			// destroyed after 15 seconds.
			clone.GetComponent<UnityEngine.Collider> ().enabled = true;
			clone.GetComponent<UnityEngine.Rigidbody> ().constraints = UnityEngine.RigidbodyConstraints.None;
			clone.GetComponent<UnityEngine.Rigidbody> ().constraints = UnityEngine.RigidbodyConstraints.FreezeRotationX |
			UnityEngine.RigidbodyConstraints.FreezeRotationZ |
			UnityEngine.RigidbodyConstraints.FreezePositionY;
			UnityEngine.Object.Destroy(clone.gameObject, 15);
			this.carcollision = true;
			this.addgas = 0.4f;
			this.crashsound.GetComponent<UnityEngine.AudioSource>().Play();
			int contactIndex = 0;
			UnityEngine.ContactPoint[] contacts = hit.contacts;
			for (int contactCount = contacts.Length; contactIndex < contactCount; ++contactIndex) {
				UnityEngine.ContactPoint c = contacts[contactIndex];
				// Above 40% of HIGHSPEED (0.44 at 1.1), each contact explodes, and with crashtmr
				// above 1 the bar loses a whole 1.0 after half a second. Slower hits cost 0.2
				// each, so five of them, at least a second apart, empty a full bar.
				if (this.speedy > this.HIGHSPEED * 0.4f) {
					UnityEngine.GameObject Ex = UnityEngine.Object.Instantiate(this.explosion1, c.point, UnityEngine.Quaternion.identity);
					UnityEngine.Object.Destroy(Ex, 3);
					if (this.crashtmr > 1) {
						yield return new UnityEngine.WaitForSeconds(0.5f);
						this.health.size = this.health.size - 1;
						this.crashtmr = 0;
					}
				} else {
					if (this.crashtmr > 1) {
						this.health.size = this.health.size - 0.2f;
						this.crashtmr = 0;
					}
					UnityEngine.Object.Instantiate(this.rauch, c.point, UnityEngine.Quaternion.identity);
				}
			}
		}
		// Instantiate names copies with a (Clone) suffix, so this matches spawned copies; touching
		// one throttles only above speedy 0.7. Any other name, car included, leaves carcollision
		// false.
		if (hit.collider.gameObject.name == "car(Clone)") {
			this.carcollision = true;
			if (this.speedy > 0.7f) {
				this.addgas = 0.4f;
			}
		} else {
			this.carcollision = false;
		}
	}
	public virtual void OnCollisionExit(UnityEngine.Collision hit) {
		this.carcollision = false;
	}
	/// <summary>
	/// Scores only while addgas exceeds 1. gang / 3 is integer division, so gears 0 to 2 give a
	/// factor of 1 and gears 3 to 5 a factor of 2; for example, addgas 1.05 in gear 4 adds
	/// round(2.1) = 2.
	/// </summary>
	public virtual void scoreyy() {
		if (this.addgas > 1) {
		spiel.score += UnityEngine.Mathf.RoundToInt(this.addgas * (1 + this.gang / 3));
	}
	}
	public virtual void OnGUI() {
		// Font size is 1.6% of screen width, and D7 pads the score to seven digits, so 1234 shows
		// as 0001234.
		UnityEngine.GUI.skin.label.fontSize = (int) (UnityEngine.Screen.width * 0.016f);
		if (!spiel.gameover && !spiel.pause) {
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.045f,UnityEngine.Screen.height * 0.033f,UnityEngine.Screen.width * 0.3f,UnityEngine.Screen.height * 0.07f),"Score: "+spiel.score.ToString("D7"));
		}
	}
	public virtual void Update() {
		this.crashtmr += UnityEngine.Time.deltaTime;
		if (this.health.size > 0) {
			spiel.gameover = false;
		} else {
			spiel.gameover = true;
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first game over with a
			// positive score stores it.
			if (spiel.score > UnityEngine.PlayerPrefs.GetInt("highscore")) {
				UnityEngine.PlayerPrefs.SetInt("highscore", spiel.score);
			}
		}
		// Wheels turn at 500 degrees per second plus 1000 per unit of speedy, so 1000 at speedy
		// 0.5.
		float reifenspeedvl = 500 + this.speedy * 1000;
		this.reifenvl.transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * reifenspeedvl);
		this.reifenvr.transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * reifenspeedvl);
		this.reifenhl.transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * reifenspeedvl);
		this.reifenhr.transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * reifenspeedvl);
		// Both gear tables are rebuilt every frame, overwriting inspector values; acceleration
		// falls from 0.8 in first gear to 0.03 in sixth.
		this.gearacceleration = new float[6];
		this.gearacceleration[0] = 0.8f;
		this.gearacceleration[1] = 0.3f;
		this.gearacceleration[2] = 0.2f;
		this.gearacceleration[3] = 0.1f;
		this.gearacceleration[4] = 0.05f;
		this.gearacceleration[5] = 0.03f;
		this.gearRatio[0] = 0.34f * this.HIGHSPEED;
		this.gearRatio[1] = 0.52f * this.HIGHSPEED;
		this.gearRatio[2] = 0.68f * this.HIGHSPEED;
		this.gearRatio[3] = 0.8f * this.HIGHSPEED;
		this.gearRatio[4] = 0.88f * this.HIGHSPEED;
		// The top threshold of 5 sits far above the others, so sixth gear covers speedy from 0.968
		// upward.
		this.gearRatio[5] = 5;
		// Steer flags are sampled per frame here and acted on in FixedUpdate.
		this.ldown = spiel.ldown;
		this.rdown = spiel.rdown;
		// With HIGHSPEED 1.1 this is 0.187, which the clamp raises to 0.3.
		this.MINSPEED = UnityEngine.Mathf.Clamp(this.gearRatio[0] / 2, 0.3f, 0.4f);

		// speedy 0.88 displays as 88 KM/H.
		this.anzeigespeed.text = "" + UnityEngine.Mathf.Round(this.speedy * 100) + " KM/H";
	}
	/// <summary>
	/// Averages over windows of 1/updateRate seconds (0.25 s at 4). Subtracting the window instead
	/// of zeroing dt carries any overshoot into the next window.
	/// </summary>
	public virtual float CalculateFps() {
		this.frameCount++;
		this.dt += UnityEngine.Time.deltaTime;
		if (this.dt > 1.0f / this.updateRate) {
			this.fps = this.frameCount / this.dt;
			this.frameCount = 0;
			this.dt -= 1f/this.updateRate;
		}
		return this.fps;
	}
	public virtual void floatingproblemz() {
		// Uses the full 3D distance from the world origin; past 9200 units, each FLOATPROB entry
		// moves 9200 back along z.
		float distance = UnityEngine.Vector3.Distance(this.transform.position, UnityEngine.Vector3.zero);
		int range = 9200;
		if (distance > range) {
			int floatIndex = 0;
			UnityEngine.Transform[] floatTargets = this.FLOATPROB;
			for (int floatCount = floatTargets.Length; floatIndex < floatCount; ++floatIndex) {
				UnityEngine.Transform fp = floatTargets[floatIndex];
				// Skid trails are cleared and blocked for half a second, so no mark stretches
				// across the jump.
				this.stopskid();
				this.StartCoroutine(this.extraskidfloatingprobstop());
				// For these two names, the first child is moved instead of the object itself.
				if (fp.gameObject.name == "carsmanager" || fp.gameObject.name == "reifenmanager") {
					float shiftedChildZ = fp.transform.GetChild(0).position.z - range;
					UnityEngine.Vector3 shiftedChildPos = fp.transform.GetChild(0).position;
					shiftedChildPos.z = shiftedChildZ;
					fp.transform.GetChild(0).position = shiftedChildPos;
				} else {
					float shiftedZ = fp.transform.position.z - range;
					UnityEngine.Vector3 shiftedPos = fp.transform.position;
					shiftedPos.z = shiftedZ;
					fp.transform.position = shiftedPos;
				}
				this.stopskid();
			}
		}
	}
	/// <summary>
	/// Blocks startskid for half a second.
	/// </summary>
	public virtual IEnumerator extraskidfloatingprobstop() {
		this.t_extraskidfloatingprobstop = true;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		this.t_extraskidfloatingprobstop = false;
	}
	/// <summary>
	/// A TrailRenderer with time 0 shows no trail.
	/// </summary>
	public virtual void stopskid() {
		((UnityEngine.TrailRenderer) this.skidvl.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0;
		((UnityEngine.TrailRenderer) this.skidhl.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0;
		((UnityEngine.TrailRenderer) this.skidvr.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0;
		((UnityEngine.TrailRenderer) this.skidhr.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0;
		this.skidsound.GetComponent<UnityEngine.AudioSource>().volume = 0;
	}
	/// <summary>
	/// seite 1 marks the left wheels (vl, hl) and 2 the right. No marks are made below speedy 0.6
	/// or when lateral speed is under 0.7 of lenkfaktor (0.28 at 0.4).
	/// </summary>
	public virtual void startskid(int seite) {
		if (this.t_extraskidfloatingprobstop) {
			return;
		}
		if (this.speedy < 0.6f) {
			return;
		}
		if (this.speed < this.lenkfaktor * 0.7f) {
			return;
		}
		this.skidsound.GetComponent<UnityEngine.AudioSource>().volume = 1;
		if (seite == 1) {
			((UnityEngine.TrailRenderer) this.skidvl.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0.5f;
			((UnityEngine.TrailRenderer) this.skidhl.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0.5f;
			UnityEngine.Object.Instantiate(this.rauch, this.reifenvl.transform.position, UnityEngine.Quaternion.identity);
			UnityEngine.Object.Instantiate(this.rauch, this.reifenhl.transform.position, UnityEngine.Quaternion.identity);
		}
		if (seite == 2) {
			((UnityEngine.TrailRenderer) this.skidvr.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0.5f;
			((UnityEngine.TrailRenderer) this.skidhr.GetComponent(typeof(UnityEngine.TrailRenderer))).time = 0.5f;
			UnityEngine.Object.Instantiate(this.rauch, this.reifenvr.transform.position, UnityEngine.Quaternion.identity);
			UnityEngine.Object.Instantiate(this.rauch, this.reifenhr.transform.position, UnityEngine.Quaternion.identity);
		}
	}
	/// <summary>
	/// The gear chosen in EngineSound uses speedy from the previous step, and the steer helper
	/// moves before the car eases toward it.
	/// </summary>
	public virtual void FixedUpdate() {
		this.floatingproblemz();
		this.EngineSound();
		if (this.ldown == 1) {
			this.bewegen(1);
		}
		if (this.rdown == 1) {
			this.bewegen(-1);
		}
		UnityEngine.Vector3 xposyzpos = new UnityEngine.Vector3(this.transform.position.x, 0, 0);
		UnityEngine.Vector3 lastPosyzpos = new UnityEngine.Vector3(this.lastPosition.x, 0, 0);
		this.speed = (xposyzpos - lastPosyzpos).magnitude;
		UnityEngine.Vector3 carcurrentpos = new UnityEngine.Vector3(0, 0, this.transform.position.z);
		UnityEngine.Vector3 lastcarcurrentpos = new UnityEngine.Vector3(0, 0, this.lastPosition.z);
		// In FixedUpdate deltaTime is the fixed step, so this is z movement per step rescaled to a
		// 0.02 s step; at 0.02, moving 0.5 gives speedy 0.5.
		float Letztenframeanderi = ((carcurrentpos.z - lastcarcurrentpos.z) / UnityEngine.Time.deltaTime) * 0.02f;
		// Only forward movement updates speedy, so a backward jump such as a floating-origin shift
		// keeps the previous value.
		if (Letztenframeanderi > 0) {
			this.speedy = Letztenframeanderi;
		}
		this.lastPosition = this.transform.position;
		// addgas is applied as a distance per step, not scaled by time.
		float drivenZ = this.transform.position.z + this.addgas;
		UnityEngine.Vector3 drivenPos = this.transform.position;
		drivenPos.z = drivenZ;
		this.transform.position = drivenPos;
		float steeredX = UnityEngine.Mathf.Lerp(this.transform.position.x, this.steerHelper.transform.position.x, UnityEngine.Time.deltaTime * this.steer_smooth_factor);
		UnityEngine.Vector3 steeredPos = this.transform.position;
		steeredPos.x = steeredX;
		this.transform.position = steeredPos;
		float carrotiongotox = 0;
		if (spiel.gasdown == 1) {
			// Each step adds 0.001 times the gear factor, e.g. 0.0008 in first gear and 0.00003 in
			// sixth, and adding stops once addgas reaches HIGHSPEED.
			if (STOP_SPEED_DROSSEL > speedy) {
				float acceleration = 0;
				if (this.addgas < this.HIGHSPEED) {
					acceleration = this.BESCHLEUNIGUNG;
				}
				float gearFactor = this.gearacceleration[this.gang];
				this.addgas += acceleration * gearFactor;
			}
		}
		if (spiel.gasdown == 1) {
			// The tilt of minus gasbremscarrotation radians waits until EngineSound's post-shift
			// ramp finishes.
			if (this.audioshift > 0.99f) {
				if (this.STOP_SPEED_DROSSEL > this.speedy) {
					carrotiongotox = this.gasbremscarrotation * -1;
				}
			}
		}
		// Braking needs addgas above MINSPEED, so at the floor the lights fade as if the brake
		// were released.
		if (spiel.brdown == 1 && this.addgas > this.MINSPEED) {
			carrotiongotox = this.gasbremscarrotation;
			this.addgas -= this.BREMSE;
			if (this.bremslicht1) {
				// Brightness changes by 0.1 per step, about ten steps from off to full.
				if (this.bremslicht1.brightness < 1) {
					this.bremslicht1.brightness = this.bremslicht1.brightness + 0.1f;
				}
			}
			if (this.bremslicht2) {
				if (this.bremslicht2.brightness < 1) {
					this.bremslicht2.brightness = this.bremslicht2.brightness + 0.1f;
				}
			}
			if (speedy > this.HIGHSPEED * 0.4f) {
				UnityEngine.Object.Instantiate(this.rauch, this.reifenvl.transform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.rauch, this.reifenvr.transform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.rauch, this.reifenhl.transform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.rauch, this.reifenhr.transform.position, UnityEngine.Quaternion.identity);
				this.brakesound.GetComponent<UnityEngine.AudioSource>().volume = 1;
			} else {
				this.brakesound.GetComponent<UnityEngine.AudioSource>().volume = 0;
			}
		} else {
			if (this.bremslicht1) {
				if (this.bremslicht1.brightness > 0) {
					this.bremslicht1.brightness = this.bremslicht1.brightness - 0.1f;
				}
			}
			if (this.bremslicht2) {
				if (this.bremslicht2.brightness > 0) {
					this.bremslicht2.brightness = this.bremslicht2.brightness - 0.1f;
				}
			}
		}
		if (spiel.brdown == 0) {
			this.brakesound.GetComponent<UnityEngine.AudioSource>().volume = 0;
		}
		// Coasting levels the car and bleeds 0.0001 per step down to MINSPEED, and also lifts
		// addgas to MINSPEED if it was below.
		if (spiel.brdown == 0 && spiel.gasdown == 0) {
			carrotiongotox = 0;
			if (this.addgas > this.MINSPEED) {
				this.addgas -= 0.0001f;
			}
			if (this.addgas < this.MINSPEED) {
				this.addgas = this.MINSPEED;
			}
		}
		// Quaternion.EulerAngles takes radians. x is the pedal tilt, while the y yaw and z roll
		// grow with lateral speed toward the last steer side; speed 0.2 with lenkeinschlag 0.5
		// gives 0.1 rad of yaw. Slerp covers 15% of the remaining rotation per step.
		this.wohinrotieren = UnityEngine.Quaternion.EulerAngles(new UnityEngine.Vector3(carrotiongotox, this.speed * this.lenkeinschlag * this.richtungl, this.speed * this.autofederneigung * this.richtungl));
		this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, this.wohinrotieren, 0.15f);
		// Lateral speed over 0.35 per step leaves marks on the side given by richtungl.
		if (this.speed > 0.35f) {
			if (this.richtungl > 0) {
				this.startskid(1);
			}
			if (this.richtungl < 0) {
				this.startskid(2);
			}
		} else {
			this.stopskid();
		}
	}
	/// <summary>
	/// richtung is 1 from ldown and -1 from rdown. Steering authority scales with speedy and is
	/// full from 0.667 up; speedy 0.3 moves the helper 0.45 × 0.4 = 0.18. The helper is kept
	/// between x -15 and 15.
	/// </summary>
	public virtual void bewegen(int richtung) {
		this.richtungl = richtung;
		float helperX = this.steerHelper.transform.position.x + richtung * (this.lenkfaktor * UnityEngine.Mathf.Clamp01(this.speedy * 1.5f));
		UnityEngine.Vector3 helperPos = this.steerHelper.transform.position;
		helperPos.x = helperX;
		this.steerHelper.transform.position = helperPos;
		if (this.steerHelper.transform.position.x > 15) {
			float rightLimit = 15;
			UnityEngine.Vector3 rightLimitPos = this.steerHelper.transform.position;
			rightLimitPos.x = rightLimit;
			this.steerHelper.transform.position = rightLimitPos;
		}
		if (this.steerHelper.transform.position.x < -15) {
			float leftLimit = -15;
			UnityEngine.Vector3 leftLimitPos = this.steerHelper.transform.position;
			leftLimitPos.x = leftLimit;
			this.steerHelper.transform.position = leftLimitPos;
		}
	}
	/// <summary>
	/// After an upshift, volume and audioshift start at 0.7 and rise 0.01 per step while pitch
	/// falls 0.01, for about 30 steps. Pitch is recomputed only once volume is back at 1.
	/// </summary>
	public virtual void EngineSound() {
		if (this.audioshift < 1) {
			this.GetComponent<UnityEngine.AudioSource>().volume = this.GetComponent<UnityEngine.AudioSource>().volume + 0.01f;
			this.audioshift += 0.01f;
			this.GetComponent<UnityEngine.AudioSource>().pitch = this.GetComponent<UnityEngine.AudioSource>().pitch - 0.01f;
		}
		this.gang = 0;
		// The gear is the first index whose threshold exceeds speedy; speedy 0.6 with HIGHSPEED
		// 1.1 gives gear 2, between 0.572 and 0.748.
		for (; this.gang < this.gearRatio.Length; this.gang++) {
			if (this.gearRatio[this.gang] > this.speedy) {
				break;
			}
		}
		float lowerGearSpeed = 0;
		float upperGearSpeed = 0;
		if (this.gang == 0) {
			lowerGearSpeed = 0;
		} else {
			lowerGearSpeed = this.gearRatio[this.gang - 1];
		}
		upperGearSpeed = this.gearRatio[this.gang];
		// geschw is the position within the gear band: (0.6 - 0.572) / 0.176 ≈ 0.16 gives pitch
		// 0.65 × 0.16 + 3 × 0.3 ≈ 1.0.
		float geschw = (this.speedy - lowerGearSpeed) / (upperGearSpeed - lowerGearSpeed);
		// Only upshifts trigger the audio dip; downshifts just record the gear.
		if (this.gang > this.letztergang) {
			this.GetComponent<UnityEngine.AudioSource>().volume = 0.7f;
			this.audioshift = 0.7f;
		}
		this.letztergang = this.gang;
		if (this.GetComponent<UnityEngine.AudioSource>().volume < 1) {
			return;
		}
		this.GetComponent<UnityEngine.AudioSource>().pitch = 0.65f * geschw + (this.gang + 1) * this.PITCHFAKTOR;
	}
	public virtual void Main()
    {
		// Calls scoreyy every 0.3 s, starting after 0.3 s; each call of Main adds another
		// repeating schedule.
		this.InvokeRepeating("scoreyy", 0.3f, 0.3f);
	}
}

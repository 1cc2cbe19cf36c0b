/*
 * Runs one fighting character, either a bot or the player, through a CharacterController. Start
 * caches components, schedules bot timers, spawns an equipment prefab and, after half a second,
 * picks a random rival from the "Player"-tagged objects. Each LateUpdate calls the action method
 * selected in Enum (changed by name through change_action), builds steering input and moves the
 * controller toward a point in front of Target, adding gravity, jump and impact pushes. Damage
 * arrives through takedmg, dmg_explo and the direct variants, and each ends in check_if_life.
 * Every_Start and Every_End bracket one action through the onetime latch, and FixedUpdate feeds
 * the measured speed back to the Animator.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

public class Basic_anim : MonoBehaviour {

    public void no() {
        
    }
    
    void Awake() {
        // The methods are listed in the same order as the EMenuMode members. Building this in
        // Awake means Enum exists before LateUpdate first calls Enum.CurrentFunction.
        Enum = new EnumeratedDelegate<EMenuMode,GUIMethod>(new GUIMethod[] {
            no,
            Atk,
            Jump_Start,
            Jump,
            Jump_end
        });
    }

    IEnumerator Start() {
        Startpos = transform.position;
        // rig, odio and nav are replaced only when the component exists. meca and car are always
        // reassigned, and LateUpdate and FixedUpdate use both without null checks, so the object
        // needs an Animator in its children and a CharacterController.
        if (gameObject.GetComponent<Rigidbody>() != null) {
            rig = gameObject.GetComponent<Rigidbody>();
        }
        meca = gameObject.GetComponentInChildren<Animator>();
        waypoint = GameObject.FindGameObjectsWithTag("Respawn");
        if (gameObject.GetComponent<AudioSource>() != null) {
            odio = gameObject.GetComponent<AudioSource>();
        }
        car = gameObject.GetComponent<CharacterController>();
        if (gameObject.GetComponent<NavMeshAgent>() != null) {
            nav = gameObject.GetComponent<NavMeshAgent>();
        }

        if (bot) {
            // Periods are 1, 3, 5 and 0.3 seconds, and each timer first fires after one period.
            InvokeRepeating("one", 1, 1);
            InvokeRepeating("two", 3, 3);
            InvokeRepeating("tree", 5, 5);
            InvokeRepeating("zero", 0.3f, 0.3f);
        }

        if (get_stuff) {
            if (bot) {
                // The integer Random.Range excludes its upper bound, so any index from 0 to Length
                // - 1 can be drawn. stuff_obj must not be empty.
                GameObject prefab = stuff_obj[UnityEngine.Random.Range(0, stuff_obj.Length)];
                GameObject obj = Instantiate(prefab, stuffpos.transform.position, prefab.transform.rotation) as GameObject;
                obj.transform.parent = stuffpos.transform;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
            } else {
                GameObject prefab = stuff_obj[GameManager.me.incar];
                // The spawn position has no lasting effect: parenting the object and then zeroing
                // its local angles and position puts it exactly on stuffpos.
                GameObject obj = Instantiate(prefab, stuffpos.transform.localPosition, Quaternion.identity) as GameObject;
                obj.transform.parent = stuffpos.transform;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
            }
        }

        yield return new WaitForSeconds(0.5f);
        // Until this runs, Target is null. LateUpdate also retries check_target every frame while
        // Target stays null.
        check_target();
    }

    public void check_target() {
        Player = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));
        // Drops this object and any tagged object without a Basic_anim. If nothing is left, Target
        // keeps its previous value.
        Player = Player.Where(EnemyChar => EnemyChar != gameObject && EnemyChar.GetComponent<Basic_anim>() != null).ToList();
        if (Player.Count != 0) {
            Target = Player[UnityEngine.Random.Range(0, Player.Count)];
        }
    }

    public void bot_do() {

    }

    public void Move() {

    }

    public void Atk() {

    }

    [SerializeField]
    public enum Imake {
        no,
        jump,
        atk,
        shoot,
        hit,
        bighit,
        dash,
        Explosion,
        atk2,
        atk3,
        atk4
    }
    
    [SerializeField]
    public enum EMenuMode {
        no,
        Atk,
        Jump_Start,
        Jump,
        Jump_end
      
    }


    [SerializeField]
    public enum MoveStyle {
        nothing,
        Nav,
        Car,
        Rig
    }



    [SerializeField]
    public enum Direction_vector {
        nothing,
        forward,
        backward,
        left,
        right,
        up,
        down,
        hit

    }
    public string choice;

    public static string[] choix;

    public delegate void AnimationHandle();
    public delegate void GUIMethod();
    [System.Serializable]
    public class Anim {



        public Imake mode;
        public AnimationClip animation;
        public float speedAnimation = 1;
        public float flichValue = 0;
        public bool speedTuning;
        public float attackTimer = 0.5f;
        public GameObject attackFX;
        public AudioClip soundFX;
        public Direction_vector direct;
        public float boost;
        public bool ready;
        public GameObject shoot;
        public GameObject Explosion;
        public float Dmg_on_dash;
        public float Velo_on_dash;
        public bool stop_move;
        public float multipleDamage = 1;
        public float atk_power;
        public AnimationCurve curve;
        public int Energie_cost;
    }

   
    public AnimationHandle animationState;
    
    public string info;
    public string make;

	public int iam;

    [SerializeField]
    public Dictionary<string,Anim> diction = new Dictionary<string,Anim>();

    public List<string> _keys = new List<string>();
    public List<Anim> _values = new List<Anim>();

	public MoveStyle move_style;
    


    public EMenuMode change;
    [SerializeField]
    public EnumeratedDelegate<EMenuMode,GUIMethod> Enum;
    
    

    #region var

    public List<MethodInfo> newww;


    public Animator meca;
    public CharacterController car;
    public NavMeshAgent nav;
    public Rigidbody rig;
    public List<Anim> Action;
    public bool get_stuff;
    public Weapon weapon;
    public Transform hand;

    public GameObject[] stuff_obj;
    public GameObject stuffpos;

    /// <summary>
    /// Position at the previous FixedUpdate, used to measure the actual speed.
    /// </summary>
    public Vector3 last_pos;

	public int Energie;

    public bool OnGroud;
    public Vector3 velocity;
    /// <summary>
    /// Added to each frame's displacement. Jump_end resets it to zero.
    /// </summary>
    public Vector3 velocity_jump;
    public Vector3 new_velocity;
    public Vector3 directionVector;
    /// <summary>
    /// Extra push from dashes, hits and explosions. LateUpdate adds it to every Move and shrinks it
    /// toward zero by 60 units per second.
    /// </summary>
    public Vector3 velocity_boost_on_impact;

    public float move_speed;
    public float move_rotation;
    public float boost;
    public List<GameObject> Player;
    public bool dead;
    public GameObject Target;
    public GameObject cam;
    public bool bot;
    public GameObject pos_grenade;
    public bool atk;
    public float makedmg;
    public bool onetime;
    public float jump_power;
    public AnimationCurve Jump_curve;
    public GameObject Mount;
    public GameObject hit_forward_obj;
    public Vector3 shootpos;
    public AnimationClip animClip;
    public bool one_grenade;
    public bool bta;
    public bool btb;
    public bool btx;
    public bool bty;
    /// <summary>
    /// Only whether bh and bv are zero matters to LateUpdate's speed. The heading always comes from
    /// Target.
    /// </summary>
    public float bh;
    public float bv;
    public bool gravity;
    /// <summary>
    /// Height recorded by Jump_Start. Jump places the character relative to it.
    /// </summary>
    public float jump_start;
    public GameObject Explosion_obj;
    public float Dmg_on_dash;
    public float Velo_on_dash;
    public bool strafe;
    public GameObject[] waypoint;
    private Vector3 Startpos;
    public int combo;
    public AudioSource odio;

    #endregion

    /// <summary>
    /// The onetime latch makes the body run once per action. Every_End, Jump, Jump_end and the move
    /// state in LateUpdate reset it. Values come from toutletemps.
    /// </summary>
    public void Every_Start() {

        if (!onetime) {
            onetime = true;
            var anim = toutletemps;
            Debug.Log("ATK" + anim.ready);
            if (anim.attackFX != null) {
                Vector3 pos = transform.position;
                // The effect appears 1.25 units up and 0.75 units forward, is parented so it
                // follows the character, and is destroyed after 1.5 seconds.
                pos.y += 1.25f;
                pos += transform.forward * 0.75f;
                GameObject attack_explosionStart = Instantiate(anim.attackFX, pos, transform.rotation) as GameObject;
                attack_explosionStart.transform.parent = transform;

                Destroy(attack_explosionStart, 1.5f);
            }
            if (anim.soundFX != null) {
                // A sound already playing is not interrupted. This reads odio, which Start sets
                // only when an AudioSource exists.
                if (odio.isPlaying == false) {
                    Debug.Log("Play Sound");
                    odio.clip = anim.soundFX;
                    odio.Play();
                }

            }
            if (anim.shoot != null) {
                Shoot(anim.shoot);
            }
            if(anim.Explosion != null) {
                // The explosion is only stored here. hit_ground fires it at the next ground
                // contact and then clears it.
                Explosion_obj = anim.Explosion;
            }

            // Energie is clamped to 0..100 only in takedmg.
            Energie -= anim.Energie_cost;
            Dmg_on_dash = anim.Dmg_on_dash;
            Velo_on_dash = anim.Velo_on_dash;
            
            gameObject.BroadcastMessage("ready_to_fight", anim.ready);
            if (anim.direct != Direction_vector.nothing) {
                // Example: with direct forward and boost 10, the push is transform.forward * 10.
                // LateUpdate decays it at 60 per second, so it is gone after about 0.17 seconds.
                velocity_boost_on_impact = direction_vector(anim.direct) * anim.boost;
            }
            if (anim.stop_move) {
                // While can_move is false, LateUpdate zeroes bh and bv, so move_speed drops to 0
                // until Every_End.
                can_move = false;
            }
            
        }
    }
    public void Every_Update() {

    }
    public void Every_End() {
        onetime = false;
        can_move = true;
        gameObject.BroadcastMessage("ready_to_fight", false, SendMessageOptions.DontRequireReceiver);

    }

    public void Explosion(GameObject expl) {
        Debug.Log("Explosion");
        Instantiate(expl, transform.position, Quaternion.identity);
        // The sphere has radius 15 and is swept 15 units upward. Each hit collider except this
        // object's own gets a dmg_explo call, so an object with several colliders gets one call
        // per collider.
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, 15, transform.up, 15);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.gameObject != gameObject) {
                hits[i].collider.gameObject.SendMessage("dmg_explo", this, SendMessageOptions.DontRequireReceiver);
            }
        }


    }


    public void Shoot(GameObject obj) {
        // shootpos is a world-space offset and is not rotated with the character. The prefab must
        // carry a Missile component, and the missile is destroyed after 1 second.
        GameObject missile = Instantiate(obj, transform.position + shootpos, transform.rotation) as GameObject;
        Destroy(missile, 1);
        missile.GetComponent<Missile>().mono = this;
    }
    public void begin_anim() {

    }
    public void Jump_Start() {
        Debug.Log("Jump_Start");
        Vector3 pos = transform.position;
        jump_start = pos.y;

    }
    public void Jump() {
        Debug.Log("Jump");
        AnimatorStateInfo currentState = meca.GetCurrentAnimatorStateInfo(0);
        // Taking the fractional part of normalizedTime gives the progress through the current
        // loop, from 0 to 1.
        float t = currentState.normalizedTime % 1;
        Vector3 pos = transform.position;

        Debug.Log("currentState.length" + currentState.length);
        // Example: jump_power 4 with a curve value of 1 at t = 0.5 puts the character 4 units
        // above jump_start.
        float power = jump_power * Jump_curve.Evaluate(t);
        pos.y = jump_start + power;
        // The height is written only when airborne or within the first 30 percent of the loop, and
        // never at or before 5 percent. It overrides the controller's position directly, and
        // LateUpdate turns gravity off during the jump state.
        if (!OnGroud || t < 0.3f) {
            if (t > 0.05f) {
                transform.position = pos;
            }
            onetime = false;
        }
    }
    public void Jump_end() {
        Debug.Log("end jump");

        onetime = false;
        meca.Play("move");
        velocity_jump = Vector3.zero;
    }

    public void push() {

    }

    public void grip_update() {
        // This is short-lived: LateUpdate sets gravity from the animator state every frame.
        gravity = false;
    }


    public void takedmg(Basic_anim action) {

        // Ignores hits from this character itself.
        if (action == this) {
            return;
        }
        
        


        int select_num = select_action(action.make);

        // The attacker's combo grows and this character's combo resets to 0.
        action.combo++;
        combo = 0;

        // The integer Random.Range excludes 15, so damage is between 3 and 14.
        int dmg = UnityEngine.Random.Range(3, 15);
        // The push points away from the attacker, scaled by the attacker's Velo_on_dash. That
        // value is then zeroed, so one dash pushes only once. The push still applies while
        // invulnerable or dead.
        velocity_boost_on_impact = (transform.position - action.gameObject.transform.position).normalized * action.Velo_on_dash;
        action.Velo_on_dash = 0;
        Debug.Log("TaKEDMG" + velocity_boost_on_impact);
        
        if (!invu && !dead) {
            // invu blocks further damage until after_hit clears it 0.1 seconds later.
            invu = true;
            life -= dmg;
            Energie = Mathf.Clamp(Energie + 10, 0, 100);
			meca.SetInteger ("energie", Energie);
			easy.me.score += UnityEngine.Random.Range(100, 200);
            int hash = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
            
            // Skips replaying hit when it is already the current state, so the animation does not
            // restart.
            if (hash != Animator.StringToHash("Base Layer.hit")) {
                meca.Play("hit");
            }
            
            check_if_life();
            Invoke("after_hit", 0.1f);
        }
    }
	/// <summary>
	/// Unlike takedmg, this ignores invu and dead, so every call costs one life.
	/// </summary>
	public void dmg_explo(Basic_anim action) {
		// Knockback falls off with distance: at 4 units, distance becomes 6, horizontal push is 3 and the
		// vertical part is multiplied by 6 again. At 10 or more units there is no push, but one
		// life is still lost.
		float distance = Vector3.Distance (transform.position, action.gameObject.transform.position);
		distance = Mathf.Clamp (10 - distance, 0, 10);
		Vector3 velo = (transform.position - action.gameObject.transform.position).normalized * distance / 2;
		velo.y *= distance;
		velocity_boost_on_impact += velo;
		life--;
		easy.me.score += 25;
		check_if_life ();
	}

    public void takedmg_direct(int dmg) {
		// Same as takedmg_direct2 but also adds dmg to the score. LateUpdate uses takedmg_direct2
		// with 5000 when the character falls below y = -140.
		life -= dmg;
		easy.me.score += dmg;
        check_if_life();
    }
	public void takedmg_direct2(int dmg) {
		life -= dmg;
		check_if_life();
	}
    public void check_if_life() {
        // A life of exactly 0 still counts as alive, and dead blocks a second trigger.
        if (life < 0 && dead == false) {
            dead = true;
				meca.Play ("dead",0,0f);
                meca.SetBool("dead", true);
            // Bots and players go through the same steps. After 60 seconds since the level loaded,
            // a death calls easy.me.finish. Before that, the character wakes up 0.35 seconds
            // later.
            if (bot == false) {
				if (Time.timeSinceLevelLoad > 60) {
					easy.me.finish();
				} else {
					Invoke ("wakeup", 0.35f);
				}
                
            } else if (bot == true) {
				if (Time.timeSinceLevelLoad > 60) {
					easy.me.finish();
				} else {
					Invoke ("wakeup", 0.35f);
				}

            }

        }
    }
    public void wakeup() {
		// Life restarts between 30 and 59, whatever its starting value was.
		life = UnityEngine.Random.Range (30, 60);
        dead = false;
		meca.Play ("wakeup",0,0f);
        meca.SetBool("dead", false);
    }

    public void after_hit() {
        invu = false;
    }

   




    public void Death() {

    }

    
    public void change_action(string action) {
        // The name is passed straight to Enum.SetFunctionByName, and the chosen method then runs
        // every LateUpdate.
        Enum.SetFunctionByName(action);
    }

    public void Move_now() {

    }
    public void bot_now() {
        // A bot always gives full forward input.
        bv = 1;
        float steer_gain = 5;
        // Steering aims at Startpos, not Target. The angle is scaled by 5 and clamped, so 0.2
        // degrees or more gives full turn input.
        Vector3 relativePoint = transform.InverseTransformPoint(Startpos);
        float theta = Mathf.Atan2(relativePoint.x, relativePoint.z) * Mathf.Rad2Deg;
        bh = Mathf.Clamp(theta * steer_gain, -1, 1);

        // Bot button flags are cleared on every call.
        bta = false;
        btb = false;
        btx = false;
        bty = false;
    }
    public void player_now() {

    }


    public void hit_ground() {

        RaycastHit hit;
        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;
        Debug.DrawLine(transform.position, transform.position - transform.up * (0.5f), Color.green, 1);
        // Cast the character interface object, which detects contact with ground.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 100)) {
            
            // Counts as grounded only when the hit is within 0.3 units below. No hit within 100
            // units also means airborne.
            if (hit.distance > 0.3f) {

                OnGroud = false;
            } else {
                surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
                last_hit = Time.time;
                OnGroud = true;
                if(Explosion_obj != null) {
                    Explosion(Explosion_obj);
                    Explosion_obj = null;
                }
            }
        } else {

            OnGroud = false;
        }
    }
	void LateUpdate () {
		// Steps run in this order: fall-out kill, target retry, action dispatch, input, can_move
		// gate, probes, and then movement.
		if (transform.position.y < -140) {
			takedmg_direct2 (5000);
		}

        if (Target == null) {
            check_target();
        }

        if (dead == false) {
            Enum.CurrentFunction();
            push();
        } 

        if (bot) {
            bot_now();
        } else {
            player_now();
			Distance = Vector3.Distance(transform.position,easy.me.hit_pos.transform.position);
			// Player forward input grows with the distance to easy.me.hit_pos, from 0 at that
			// point to 1 at 5 units or more.
			bv = Mathf.Clamp(Distance / 5,0,1);

        }

        if (can_move == false) {
            bh = 0;
            bv = 0;
        }

        hit_forward_obj = hit_forward();

        hit_ground();

		// Distance is set only in the player branch, so for bots it keeps its last value. Example:
		// at Distance 8, bv goes from 1 to 2. Here, though, bv only matters as zero or nonzero.
		if (Distance > 5) {
			bv *= 2;
		}


            int hash = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
            if (hash == Animator.StringToHash("Base Layer.jump")) {
                gravity = false;
            } else {
                gravity = true;
            }

            if (Mathf.Abs(bh) + Mathf.Abs(bv) != 0) {
                // Eases toward max_speed at 20 * deltaTime per frame. At 60 fps with max 5, it
                // goes 0, 1.67, 2.78, and so on. Any frame with zero input snaps it to 0.
                move_speed = Mathf.Lerp(move_speed, max_speed, Time.deltaTime * 20);
            } else {
                move_speed = 0;
            }

            // Movement heads for a point one unit in front of Target. With no Target there is no
            // steering, but gravity and pushes still apply.
            Vector3 goal = Target != null ? Target.transform.position + Target.transform.forward*1 : transform.position;
			Vector3 direction = goal - transform.position;
			direction.y = 0;
            // This is already a per-frame displacement, because it includes Time.deltaTime.
            new_velocity = direction.normalized * (move_speed + boost) * Time.deltaTime;
            lookme(Target);


            new_velocity += velocity_jump;

            Vector3 velocity_gravity = Vector3.zero;

            if (gravity) {
                velocity_gravity.y -= 9.6f;
            }

            boost = Mathf.MoveTowards(boost, 0, Time.deltaTime * 60);
            velocity_boost_on_impact = Vector3.MoveTowards(velocity_boost_on_impact, Vector3.zero, Time.deltaTime * 60);

            // Smooths the change of direction. If dead, all steering and jump motion is dropped,
            // but gravity and impact pushes still move the body.
            velocity = Vector3.Lerp(velocity, new_velocity, Time.deltaTime * 20);
        if(dead) {
            velocity = Vector3.zero;
        }
        if(bot == false) {
			car.Move (velocity_gravity + velocity + velocity_boost_on_impact);
		}else{
                car.Move (velocity_gravity + velocity + velocity_boost_on_impact);
        }

            if (hash == Animator.StringToHash("Base Layer.move")) {
                onetime = false;
                // The integer Random.Range gives 0, 1 or 2 for the animator's Rand parameter.
                meca.SetFloat("Rand", UnityEngine.Random.Range(0, 3));
            }


            // Only the move and jump states write info. The other states leave the previous label.
            if (hash == Animator.StringToHash("Base Layer.move")) {
                info = "Move";
            } else if (hash == Animator.StringToHash("Base Layer.bta")) {

                
            } else if (hash == Animator.StringToHash("Base Layer.btb")) {


            } else if (hash == Animator.StringToHash("Base Layer.bty")) {


            } else if (hash == Animator.StringToHash("Base Layer.btx")) {

            } else if (hash == Animator.StringToHash("Base Layer.jump")) {

                info = "Jump";

            }
    }


#region calcul

	public void calcul_move() {
        

	}

    public void nav_mesh_update() {
		if (easy.me.hit_pos == null) {
			return;
		} else {
			// Sends the NavMeshAgent toward easy.me.hit_pos on every FixedUpdate while that object
			// exists.
			nav.SetDestination (easy.me.hit_pos.transform.position);
		}
	}

    public void FixedUpdate() {

		if (nav != null) {
			nav_mesh_update ();
		}

        // Speed is measured from the actual position change since the last FixedUpdate, so
        // collisions and pushes are included.
        calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
		Magnitude = calcul_velocity.magnitude;
         
		last_pos = transform.position;

		// Moves only deltaTime / 5 of the way per step. Example: at a 0.02 step that is 0.4
		// percent, so the animator's move value follows speed slowly.
		meca.SetFloat("move",Mathf.Lerp(meca.GetFloat("move"),
			Magnitude
			, Time.deltaTime / 5));
    }
#endregion
	public void Go_Mount() {
		Debug.Log ("Go_Mount");
		isMount = true;
		// Mount must be set. The mount speed of 15 replaces max_speed, and three on-screen buttons
		// are hidden.
		Mount.SendMessage ("Go_Mount");
		can_move = false;
		max_speed = max_mount_speed;
		easy.me.bouton_dynamite.GetComponent<ETCButton> ().visible = false;
		easy.me.bouton_shoot.GetComponent<ETCButton> ().visible = false;
		easy.me.bouton_start_fight.GetComponent<ETCButton> ().visible = false;
	}
    public void takedmgB() {
        Debug.Log("hit");

        // Only the player's hits lower the shared life in easy.me, update its display and end the
        // game at 0 or below.
        if (bot == false) {
			easy.me.life -= 1;
			easy.me.UIlife.change (easy.me.life);
			if (easy.me.life <= 0) {
				easy.me.finish ();
			}
		}
    }


	public void Dis_Mount() {
		Debug.Log ("Dis_Mount");
		isMount = false;
		Mount.SendMessage ("Dis_Mount");
		// Restores the base speed but leaves can_move false.
		can_move = false;
		max_speed = max_base_speed;

	}
	public void OnTriggerEnter(Collider Other) {
        // A "Build" trigger shows the dynamite button and a "Saloon" trigger shows the start-fight
        // button. OnTriggerExit hides each again, and "Cheval" has no effect.
        if (Other.gameObject.tag == ("Cheval")) {
			
		} else if (Other.gameObject.tag == ("Build")) {
			easy.me.bouton_dynamite.GetComponent<ETCButton> ().visible = true;
        } else if (Other.gameObject.tag == ("Saloon")) {
            easy.me.bouton_start_fight.GetComponent<ETCButton>().visible = true;

		}
	}
	public void OnTriggerStay(Collider Other) {
        if (Other.gameObject.tag == ("Cheval")) {
			
		} else if (Other.gameObject.tag == ("Build")) {
		
		}else if (Other.gameObject.tag == ("Saloon")) {
            

        }
	}
	public void OnTriggerExit(Collider Other) {
		if (Other.gameObject.tag == ("Cheval")) {
			
		} else if (Other.gameObject.tag == ("Build")) {
			easy.me.bouton_dynamite.GetComponent<ETCButton> ().visible = false;
        }else if (Other.gameObject.tag == ("Saloon")) {
            easy.me.bouton_start_fight.GetComponent<ETCButton>().visible = false;

        }
        
	}
    public void OnColliderStay(Collision Other) {
        if (Other.gameObject.tag == ("Cheval")) {
            // Stops rig's linear and angular motion on contact with a "Cheval"-tagged object. rig
            // must be set.
            rig.velocity = Vector3.zero;
            rig.angularVelocity = Vector3.zero;
        } 
    }

    public void lookme(GameObject target) {
        if (target != null && dead == false) {
            // Zeroing y makes the character turn only around the vertical axis, easing in at 4 *
            // deltaTime per frame.
            Vector3 pos = target.transform.position - transform.position;
            pos.y = 0;
            Quaternion rotation = Quaternion.LookRotation(pos);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 4f);

            Vector3 posA = transform.position;
            Vector3 posB = target.transform.position;
            posA.y = 0;
            posB.y = 0;
            // The distance is measured on the horizontal plane only.
            target_distance = Vector3.Distance(posA, posB);
        }
    }
    public void inpout() {

    }

    public bool check_player(Vector3 pos, Vector3 look) {
        bool hit_player = false;
        RaycastHit hit;


        // Only layer 8 is tested. Any hit within 100 units counts.
        int layerMask = 1 << 8;

        if (Physics.Raycast(pos, look, out hit, 100, layerMask)) {
            hit_player = true;
        }
        return hit_player;
    }

    void OnControllerColliderHit(ControllerColliderHit hit) {
        if (hit.gameObject.tag == "Terrain") {
            // Terrain contact updates surfaceNormal and last_hit the same way a grounded hit in
            // hit_ground does.
            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
            last_hit = Time.time;
        }
    }

    #region Statemachine

    public int select_action(string select) {
        // "no" returns -1 at once. System.Enum.Parse throws on a name that is not an Imake member.
        // Example: with "atk" and modes [jump, atk], the result is 1. With no match, it is -1.
        if (select.ToString() != "no") {
            for (int i = 0; i < Action.Count; i++) {
                if (Action[i].mode == (Imake)System.Enum.Parse(typeof(Imake), select)) {
                    return i;


                }
            }
        }

        return -1;
    }
    public void one() {
        
        
    }


    public void two() {
        // For bots, pause is cleared every 3 seconds.
        pause = false;
    }
    public void tree() {
        if (UnityEngine.Random.Range(0, 75) > 75) {
            pause = true;
        }
    }
    public void zero() {
       
        
    }
    #region inside

    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {


    }
    public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {


    }
    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

    }
    public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {


    }
    public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {


    }
    public void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {


    }
    public void OnStateMachineExit(Animator animator, int stateMachinePathHash) {


    }

    #endregion

    #endregion


    public Vector3 direction_vector (Direction_vector direct) {
        // Local axes give unit vectors. "hit" points at Target, or falls back to forward when
        // Target is null. "nothing" gives zero, so a boost in that case has no effect.
        Vector3 velo_pos = Vector3.zero;
        if(direct == Direction_vector.nothing) {

        }else if(direct == Direction_vector.backward) {
            velo_pos = -transform.forward;
        }else if(direct == Direction_vector.down) {
            velo_pos = -transform.up;
        } else if (direct == Direction_vector.forward) {
            velo_pos = transform.forward;
        }else if(direct == Direction_vector.hit) { 
            if(Target != null) {
                velo_pos = (Target.transform.position - transform.position).normalized;
            } else {
                velo_pos = transform.forward;

            }
        }else if(direct == Direction_vector.up) {
            velo_pos = transform.up;
        }else if(direct == Direction_vector.right) {
            velo_pos = transform.right;
        }else if(direct == Direction_vector.left) {
            velo_pos = -transform.right;
        }

        return velo_pos;

    }

    public GameObject hit_forward() {


        RaycastHit hit;

        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;
        Debug.DrawLine(transform.position + new Vector3(0, 0.35f, 0), transform.position + transform.forward * 0.5f + new Vector3(0, 0.35f, 0), Color.red, 1);
        // A 0.5-unit probe from 0.35 units up along forward, skipping this object's own layer. It
        // returns the object hit and also eases surfaceNormal toward the hit's normal.
        if (Physics.Raycast(transform.position + new Vector3(0, 0.35f, 0), transform.forward, out hit, 0.5f, layerMask)) {

            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);

            return hit.collider.gameObject;
        } else {
            return null;
        }




    }

    /// <summary>
    /// Go_Mount switches max_speed to max_mount_speed, and Dis_Mount switches it back to
    /// max_base_speed.
    /// </summary>
    public float max_speed = 5;
    public float max_base_speed = 5;
    public float max_mount_speed = 15;

    public Vector3 calcul_velocity;
    public float Distance;

    public float Magnitude;

    /// <summary>
    /// Death happens only once this drops below 0. wakeup then resets it to between 30 and 59.
    /// </summary>
    public int life = 5;
    public bool invu;

    public bool can_move = true;

    public bool isMount;
    public Vector3 mount_offset;

    public float target_distance;
    public Vector3 surfaceNormal;
    public float last_hit;
    public float lerpSpeed;
    /// <summary>
    /// The Anim whose settings Every_Start applies.
    /// </summary>
    public Anim toutletemps;
    public bool pause;






}

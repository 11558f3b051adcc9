/*
 * Runs planet physics for this object on every physics step. The direction to the planet is
 * recomputed and copied into the snow emitter, then global gravity is aimed at the planet or
 * straight down, depending on the scene type. In the world and minigame-play scenes, the distance
 * to the planet centre and the current area from WorldManager select water buoyancy, snow and
 * wind. The planet is read once in Awake, so WorldManager.m_Planet must exist before this
 * component wakes. A trigger list records the objects overlapping this object's trigger.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlanetGravity : MonoBehaviour 
{
    private float m_fGravity = 9.81f;

    private GameObject planet;

    public float gravityLevel = 2.0f;
    public float accelerationScale = -500f;

    public float windScale = 100f;

    public List<GameObject> colList = new List<GameObject>();

    public bool inWater = false;

    public Vector3 direction = Vector3.zero;

    void Awake()
    {
        planet = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet.gameObject;

    }

    void FixedUpdate()
    {

        // Unit vector from this object to the planet centre; it is kept in a public field and
        // reused for the water push.
        direction = (planet.transform.position - this.transform.position).normalized;
        SingletonMonoBehaviour<WorldManager>.Instance.SnowEffect.GetComponent<EllipsoidParticleEmitter>().worldVelocity = direction;

        float dist = (this.transform.position - planet.transform.position).magnitude;
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD || SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
        {
            // Physics.gravity is global, so with several instances the last one to run in a step
            // sets it for every Rigidbody; gravityLevel 2 gives 9.81 × 2 = 19.62 units/s² toward
            // the planet.
            Physics.gravity = direction * m_fGravity * gravityLevel;

            waterEffect(dist);
            snowEffect();
            windEffect(dist);
        }

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.DEMOWORLD)
        {
            // The demo world uses flat downward gravity and skips the water, snow and wind
            // effects.
            Physics.gravity = new Vector3(0, -1, 0) * m_fGravity * gravityLevel;
        }

    }
    
    void OnTriggerEnter(Collider other)
    {
        // The check keeps each GameObject in the list at most once.
        if (!colList.Contains(other.gameObject))
        {
            colList.Add(other.gameObject);
        }
    }
     
    void OnTriggerExit(Collider other)
    {
        if (colList.Contains(other.gameObject))
        {
            colList.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// Counts calls rather than seconds; it advances once per FixedUpdate while the object is in
    /// water.
    /// </summary>
    float waterSoundTimer = 0f;
    
    void PlayWaterSound()
    {
        waterSoundTimer++;
        // After more than 20 calls the sound waits for the player's Mobilmo to go faster than 5.
        // The counter keeps growing in the meantime, so the sound plays as soon as that speed is
        // reached, and then the counter restarts at 0.
        if (waterSoundTimer > 20f)
        {
            if (SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.GetComponent<Rigidbody>().velocity.magnitude > 5f)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.IN_WATER);
                waterSoundTimer = 0f;
            }
        }
    }

    void waterEffect(float dist)
    {
        // The band from 635 up to but not including 672 counts as water only in WHALE_ROCK; in
        // other areas nothing here changes drag, so the previous drag stays.
        if (dist < 672f && dist >= 635f)
        {
            if (SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.WHALE_ROCK)
            {
                this.GetComponent<Rigidbody>().drag = 10f;
                // accelerationScale is negative and direction points at the planet, so the default
                // -500 push acts outward as buoyancy against gravity.
                this.GetComponent<Rigidbody>().AddForce(accelerationScale * direction, ForceMode.Acceleration);
                PlayWaterSound();
            }
        }
        else if (dist < 635f)
        {
            // Below 635 only these five areas count as water; elsewhere drag is again left as it
            // was.
            if (SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.PENGUIN_MOUNTAIN
             || SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.RUNNY_NOSE_SEA
             || SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.FLOWER_CANAL
             || SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.CANDY_DESERT
             || SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.LUMBER_ROCK)
            {
                this.GetComponent<Rigidbody>().drag = 10f;
                this.GetComponent<Rigidbody>().AddForce(accelerationScale * direction, ForceMode.Acceleration);
                PlayWaterSound();
            }
        }
        else
        {
            // At 672 or more, drag goes back to 0.
            this.GetComponent<Rigidbody>().drag = 0f;
        }
    }

    void snowEffect()
    {
        if(SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.FRUITS_ICEBERG)
        {
            SingletonMonoBehaviour<WorldManager>.Instance.SnowEffect.SetActive(true);
        }
        else
        {
            SingletonMonoBehaviour<WorldManager>.Instance.SnowEffect.SetActive(false);
        }
    }

    void windEffect(float dist)
    {
        if (SingletonMonoBehaviour<WorldManager>.Instance.NowArea == eAREATYPE.PENGUIN_MOUNTAIN)
        {
            // Above 750 in PENGUIN_MOUNTAIN, a constant world +X acceleration of windScale (100 by
            // default) is added and the storm effect is shown; every other case hides it.
            if(dist > 750f)
            {
                this.GetComponent<Rigidbody>().AddForce(windScale * Vector3.right, ForceMode.Acceleration);
                SingletonMonoBehaviour<WorldManager>.Instance.PenStorm.SetActive(true);
            }
            else
            {
                SingletonMonoBehaviour<WorldManager>.Instance.PenStorm.SetActive(false);
            }
        }
        else
        {
            SingletonMonoBehaviour<WorldManager>.Instance.PenStorm.SetActive(false);
        }
    }
}

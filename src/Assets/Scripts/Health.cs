/*
 * Tracks hit points for the player or an enemy, applies damage with knockback, and handles death.
 * LooseHp is the damage entry point and calls Die when a hit would take all remaining hp; enemies
 * are destroyed, while the player spends a needle and respawns at deathPos until needles run low,
 * after which build index 1 loads. Update compares hp against the previous frame and raises
 * onHealthUpdated with the difference, so direct writes to hp elsewhere are reported too. The
 * parry flag and immortality are cleared together by Update's timer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public float hp;
    private float knockBackForce = 5;
    public Vector3 deathPos;
    public float totalHealth;
    private float previousHealth;
    public int needles;
    private Text needleCounter;

    [SerializeField]
    private float timer;

    Rigidbody rb;

    public bool immortality; //Inmortalidad
    public bool cheatImortality;
    [HideInInspector] public bool parry;
    [HideInInspector] public bool gotHit;
    [HideInInspector]public bool regenerating;

    //delegates
    public UnityEvent<float> onDamageTaken;
    public UnityEvent<float> onHealthUpdated;

    private void Start()
    {
        // totalHealth is copied from the hp set in the Inspector, so the starting hp defines the
        // maximum.
        totalHealth = hp;
        rb = GetComponent<Rigidbody>();
        if (gameObject.tag == "Player") { needleCounter = GameObject.FindGameObjectWithTag("NeedleCounter").GetComponent<Text>(); needleCounter.text = needles.ToString(); }

    }

    private void Update()
    {
        if (parry)
        {
            // Counts down while parry is set; at zero it ends both parry and immortality and
            // resets the timer to 1 for the next parry, so the first parry uses the serialized
            // timer value.
            if(timer > 0)
            {
                timer -= Time.deltaTime;
            }else
            {
                immortality = false;
                parry = false;
                timer = 1;
            }
        }

        if (hp >= totalHealth)
        {
            regenerating = false;
        }

        // previousHealth starts at 0, so the first Update reports the whole starting hp as a gain,
        // e.g. +100.
        if(previousHealth != hp)
        {
            onHealthUpdated.Invoke(hp - previousHealth);
            previousHealth = hp;
        }
    }

    public void AddHealth(float v)
    {
        hp = Mathf.Clamp(hp + v, 0, totalHealth);
    }

    public void RestoreHealth()
    {
        hp = totalHealth;
    }

    public void LooseHp(float damage, Vector3 direction)
    {
        if(cheatImortality) return;

        if (immortality == false)
        {
            // Only damage strictly below hp is absorbed; damage 20 against hp 20 goes to Die and
            // hp is left unchanged.
            if (hp > damage)
            {
                hp -= damage;
                rb.AddForce(direction * knockBackForce, ForceMode.Impulse);
                gotHit = true;
                
            }
            else
            {
                Die();
            }

            if(onDamageTaken != null)
            {
                onDamageTaken.Invoke(damage);
            }
        }
    }

    public void Die()
    {
        if (this.gameObject.tag != "Player")
        {
            Destroy(gameObject);
        }
        else
        {
            // With needles 2, a death spends one and restores full health at deathPos; with 1 or
            // fewer the scene loads instead, so the last needle is never spent.
            if (needles > 1)
            {
                needles--;
                needleCounter.text = "Needles:\n" + needles.ToString();
                hp = totalHealth;
                transform.position = deathPos;
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        }
    }
}

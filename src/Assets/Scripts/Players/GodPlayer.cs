/*
 * Drives whichever player has the god role. A vertical axis steps it one lane at a time with a
 * cooldown, a horizontal axis moves it along x, and four fire buttons cast powers while the Player
 * component still holds charges of each. Axis and button names get the object's tag appended, so
 * each player reads its own inputs. GameManager enables this script on role swaps and sets its
 * lane.
 */
using UnityEngine;

public class GodPlayer : MonoBehaviour
{
	public float _speed = 1;
	public GameObject _gameManager;
    private bool _changing = false;
    private float _changingTime = 0;
    //Segundos entre cambios de carril
    public float _timeBetweenChanging = 0.1f;
    /// <summary>
    /// This lane index is turned into a world z by GetZCarril; GameManager sets it through
    /// SetCarril.
    /// </summary>
    private int _carril;

    // Use this for initialization
	void Start ()
	{
	
	}

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        //ENGLISH - Scene 1 ; Spanish - Escena 2
        float vertical = Input.GetAxisRaw("Vertical" + this.gameObject.tag);
        //controla el cambio de carril con delay
        if (!_changing && vertical != 0f)
        {
            // Pressing up or down changes lane at once. _changing then blocks further changes
            // until _timeBetweenChanging has passed, so with the default 0.1 s, holding the axis
            // gives roughly ten lane steps a second.
            Vector3 mPosition = this.transform.position;   
            if (vertical > 0)
            {
                mPosition = new Vector3(mPosition.x , mPosition.y , _gameManager.GetComponent<GameManager>().GetZCarril(++_carril));
            }
            else
            {
                mPosition = new Vector3(mPosition.x, mPosition.y, _gameManager.GetComponent<GameManager>().GetZCarril(--_carril));
            }
			Debug.Log(mPosition.z + " " + _carril);
            this.transform.position = mPosition;
            _changing = true;
        }
        if (_changing)
        {
            _changingTime += Time.deltaTime;
            if (_changingTime >= _timeBetweenChanging)
            {
                _changing = false;
                _changingTime = 0;
            }
        }



        //ENGLISH - Scene 1 ; Spanish - Escena 2
        float horizontal = Input.GetAxis("Horizontal" + this.gameObject.tag);
        //Movimiento horizontal
        if (horizontal != 0f)
        {
            // Translate uses local space, so this moves along the object's own x axis.
            transform.Translate(_speed * horizontal * Time.deltaTime, 0, 0);
        }

        //PowerHole ENG ESC 1, SPA ESC 2
        if (Input.GetButtonDown("Fire1" + this.gameObject.tag))
        {
            Debug.Log("Uso PowerHole!" + this.gameObject.name);
            UsePower(new PowerHole(this.gameObject));
        }
        //PowerStorm ENG ESC 1, SPA ESC 2
        if (Input.GetButtonDown("Fire2" + this.gameObject.tag))
        {
            Debug.Log("Uso PowerStorm!" + this.gameObject.name);
            UsePower(new PowerStorm(this.gameObject));
        }
        //PowerNight ENG ESC 1, SPA ESC 2
        if (Input.GetButtonDown("Fire3" + this.gameObject.tag))
        {
            Debug.Log("Uso PowerNight!" + this.gameObject.name);
            UsePower(new PowerNight(this.gameObject));
        }
        //PowerMeteor ENG ESC 1, SPA ESC 2
        if (Input.GetButtonDown("Fire4" + this.gameObject.tag))
        {
            Debug.Log("Uso PowerMeteor!" + this.gameObject.name);
            UsePower(new PowerMeteor(this.gameObject));
        }
    }

    public void SetCarril(int carril)
    {
        _carril = carril;
    }

    public int GetCarril()
    {
        return _carril;
    }

    /// <summary>
    /// Power charges are checked and spent by name through Player, so a power with no charges left
    /// does nothing.
    /// </summary>
    private void UsePower(Power power)
    {
        Player player = this.gameObject.GetComponent<Player>();
        if (player.PowerCount(power.GetName()) > 0)
        {
            power.Use();
            player.SpendPower(power.GetName());
        }
    }
}

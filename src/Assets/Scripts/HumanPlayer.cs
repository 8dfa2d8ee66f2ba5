/*
 * Moves the human player between depth lanes with the vertical axis, sideways with the horizontal
 * axis, and jumps with an upward impulse. Axis names are built by appending the object's tag. A
 * lane change asks GameManager for the target z, is blocked by an Obstacle raycast, and then
 * starts a short cooldown that reuses the _jumping flag. Grounded state is cleared on a jump and
 * restored on hitting a Tile, and both changes are passed on to Soul's CharacterController.
 */
using UnityEngine;

public class HumanPlayer : MonoBehaviour
{
    //Jugador se mueve, corre y salta
    public GameObject _gameManager;

    public float _speed = 5.0f;
    public float _jumpHeight = 120.0f;
    public float _timeBetweenJumping = 0.1f;

    private bool _jumping;
    private float _jumpingTime;
    private bool _pushedChange;
    private int _carril;

    public bool isGrounded;
    public GameObject Soul;
    
    private void Start()
    {
        _jumping = false;
        _jumpingTime = 0.0f;
        _pushedChange = false;
        isGrounded = true;
    }

    void OnEnable()
    {

    }

    void Update()
    {
        //Movimiento derecha o izquierda entre carriles
        if (Input.GetAxisRaw("Vertical" + gameObject.tag) == 0.0f)
        {
            // Releasing the axis re-arms lane changes, so holding it down moves only one lane.
            _pushedChange = false;
        }


        float Vertical = Input.GetAxisRaw("Vertical" + gameObject.tag);
        if (!_jumping && IsGrounded() && !_pushedChange && Vertical != 0)
        {
            Vector3 position = gameObject.transform.position;

            float zCarril = 0;
            if (Vertical > 0)
            {
                zCarril = _gameManager.GetComponent<GameManager>().GetZCarril(_carril + 1);
                // The ray starts half a unit up and spans exactly the distance to the target lane,
                // so only obstacles between the two lanes block the move; a blocked move still
                // starts the cooldown.
                if (!Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), Vector3.forward, Mathf.Abs(zCarril - position.z), 1 << LayerMask.NameToLayer("Obstacle")))
                {
                    position = new Vector3(position.x, position.y, zCarril);
                    _carril++;
                }
            }
            else
            {
                zCarril = _gameManager.GetComponent<GameManager>().GetZCarril(_carril - 1);
                if (!Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), Vector3.back, Mathf.Abs(zCarril - position.z), 1 << LayerMask.NameToLayer("Obstacle")))
                {
                    position = new Vector3(position.x, position.y, zCarril);
                    _carril--;
                }
            }
            gameObject.transform.position = position;
            // _jumping doubles as a lane-change cooldown: it clears only after _timeBetweenJumping
            // seconds spent grounded.
            _jumping = true;
            _pushedChange = true;
        }

        //Si estamos saltando, el salto dura un rato
        if (_jumping && IsGrounded())
        {
            _jumpingTime += Time.deltaTime;
            if (_jumpingTime >= _timeBetweenJumping)
            {

                _jumping = false;
                _jumpingTime = 0.0f;

            }
        }

        // The jump fires when the button is released, not when it is pressed.
        if (Input.GetButtonUp("Jump" + gameObject.tag) && IsGrounded())
        {
            rigidbody.AddForce(Vector3.up * _jumpHeight, ForceMode.Impulse);
            _jumping = true;
            isGrounded = false;
            Soul.GetComponent<CharacterController>().Jump();
        }

        //Movimiento horizontal
        float Horizontal = Input.GetAxis("Horizontal" + gameObject.tag);
        if (Horizontal != 0.0f)
        {
            transform.Translate(_speed * Horizontal * Time.deltaTime, 0.0f, 0.0f);
        }
    }

    bool IsGrounded()
    {
        return isGrounded;
    }

    public void SetCarril(int carril)
    {
        _carril = carril;
    }

    public int GetCarril()
    {
        return _carril;
    }

    private void AddPower(string powerName)
    {
        gameObject.GetComponent<Player>().GainPower(powerName);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only Tile contacts while airborne restore grounded, so further tile contacts do not
        // notify Soul again.
        if (collision.gameObject.tag == "Tile" && !isGrounded)
        {
            isGrounded = true;

            Soul.GetComponent<CharacterController>().Ground();
        }
    }
}

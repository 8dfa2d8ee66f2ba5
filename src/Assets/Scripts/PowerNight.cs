/*
 * Starts night through the Noche component on the object named GameManager.
 */
using UnityEngine;

public class PowerNight : Power
{
    public PowerNight (GameObject god) : base(god)
    {
        _name = "PowerNight";
    }
    public override void Use()
    {
        GameObject.Find("GameManager").GetComponent<Noche>().startNoche();
    }
}

/*
 * Logs, then spawns a meteor through the GeneracionMeteorito component on the object named
 * GeneradorMundo.
 */
using UnityEngine;

public class PowerMeteor : Power
{
    public PowerMeteor (GameObject god) : base(god)
    {
        _name = "PowerMeteor";
    }
    public override void Use()
    {
        Debug.Log("METEOR!!!!");
        GameObject.Find("GeneradorMundo").GetComponent<GeneracionMeteorito>().spawnMeteoro();
    }
}

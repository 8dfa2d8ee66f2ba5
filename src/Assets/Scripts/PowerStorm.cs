/*
 * Logs, then spawns a storm through the GeneradorTormenta component on the object named
 * GeneradorMundo.
 */
using UnityEngine;

public class PowerStorm : Power
{
    public PowerStorm (GameObject god) : base(god)
    {
        _name = "PowerStorm";
    }
    public override void Use()
    {
        Debug.Log("IT'S RAINING!!!");
        GameObject.Find("GeneradorMundo").GetComponent<GeneradorTormenta>().spawnTormenta();
    }
}

/*
 * Places a hole through the world generator at the god's transform.
 */
using UnityEngine;

public class PowerHole : Power
{
    public PowerHole(GameObject god) : base(god)
    {
        _name = "PowerHole";
    }
    public override void Use()
    {
        m_generador.setHueco(_god.transform);
    }
}

using UnityEngine;

public abstract class Power
{
    //Interface comun para los poderes del Dios
    protected GameObject _god;
    protected string _name = string.Empty;
    protected GeneradorTile m_generador;

    //Constructor
    public Power(GameObject god)
    {
        _god = god;
        // Each power needs an object tagged GeneradorMundo with a GeneradorTile when it is
        // constructed.
        m_generador = GameObject.FindGameObjectWithTag("GeneradorMundo").GetComponent<GeneradorTile>();
    }

    //USO DEL PODER
    public abstract void Use();

    //Getters y setters
    public string GetName()
    {
        return _name;
    }

}

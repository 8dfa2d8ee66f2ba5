/*
 * Keeps each power's remaining count in a dictionary keyed by power name, seeded from the
 * inspector start limits. Each GUI pass writes all four counts, as "x" plus the number, into
 * either the human or the god HUD texts, chosen by isGod. Other scripts read, spend and gain
 * counts through the three public methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
    //Asigna y tiene el control de los poderes del player

    private Dictionary<string, int> _npowers;

    public bool isGod;

    //Variables para HUD humano
    public GUIText RayHumanCounter;
    public GUIText MeteorHumanCounter;
    public GUIText MoonHumanCounter;
    public GUIText HoleHumanCounter;

    //Variables para HUD divino
    public GUIText RayGodCounter;
    public GUIText MeteorGodCounter;
    public GUIText MoonGodCounter;
    public GUIText HoleGodCounter;

    //Limites de los poderes
    public int StormStartLimit;
    public int MeteorStartLimit;
    public int NightStartLimit;
    public int HoleStartLimit;

    private void Awake()
    {
        // Filled in Awake so counts exist before any Start or trigger callback reads them; these
        // four keys are the only names the indexer lookups below can find.
        _npowers = new Dictionary<string, int>();
        _npowers.Add("PowerHole", HoleStartLimit);
        _npowers.Add("PowerStorm", StormStartLimit);
        _npowers.Add("PowerNight", NightStartLimit);
        _npowers.Add("PowerMeteor", MeteorStartLimit);
    }

    private void Update()
    {
    }

    void OnGUI()
    {
        if (!isGod)
        {
            // Only one HUD set is written per call, so this instance never updates the other set's
            // texts.
            RayHumanCounter.guiText.text = "x" + PowerCount("PowerStorm").ToString();
            MeteorHumanCounter.guiText.text = "x" + PowerCount("PowerMeteor").ToString();
            MoonHumanCounter.guiText.text = "x" + PowerCount("PowerNight").ToString();
            HoleHumanCounter.guiText.text = "x" + PowerCount("PowerHole").ToString();
        }
        else
        {
            RayGodCounter.guiText.text = "x" + PowerCount("PowerStorm").ToString();
            MeteorGodCounter.guiText.text = "x" + PowerCount("PowerMeteor").ToString();
            MoonGodCounter.guiText.text = "x" + PowerCount("PowerNight").ToString();
            HoleGodCounter.guiText.text = "x" + PowerCount("PowerHole").ToString();
        }

    }

    //Getters y setters asequibles para todo el mundo
    public int PowerCount(string powerName)
    {
        return _npowers[powerName];
    }

    public void SpendPower(string powerName)
    {
        _npowers[powerName]--;
    }

    public void GainPower(string powerName)
    {
        _npowers[powerName]++;
    }
}

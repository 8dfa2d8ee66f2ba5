/*
 * Drives a vertical menu from either player's axis. Up moves the selection back and down moves it
 * forward, wrapping around items, and fire sends RunAction to the selected item. One shared press
 * timer throttles every input, and once an action has run no further action fires. Decoration
 * objects in adornos come in groups of totalAdornos per item, and only the selected group is
 * shown, optionally blinking.
 */
using UnityEngine;

public class ControllerMenu : MonoBehaviour {

   
    public GameObject[] adornos;
    public int totalAdornos = 2;

    private int posicionActual = 0;
    public GameObject[] items;
    public float timePulsacion = 0;
    private float timePulsacionAcum;

    private bool runAction;

    public bool parpadear = false;
    public float timeParpadeo;
    private float timeParpadeoAcum;

	// Use this for initialization
	void Start () {
        activarAdornos();
        // Starting both accumulators at their limits lets the first press and the first blink
        // phase act at once instead of waiting a full interval.
        timePulsacionAcum = timePulsacion;
        timeParpadeoAcum = timeParpadeo;
    }
	
	// Update is called once per frame
	void Update (){
        timePulsacionAcum += Time.deltaTime;
        timeParpadeoAcum += Time.deltaTime;

        float vertical = Input.GetAxis("VerticalP1");
        if (vertical != 0 && timePulsacionAcum >= timePulsacion)
        {
            audio.Play();
            if (vertical > 0)
                cambiarPosicion(-1);
            else
                cambiarPosicion(1);
            activarAdornos();
            timePulsacionAcum = 0;
        }

        float vertical2 = Input.GetAxis("VerticalP2");
        if (vertical2 != 0 && timePulsacionAcum >= timePulsacion)
        {
            audio.Play();
            if (vertical2 > 0)
                cambiarPosicion(-1);
            else
                cambiarPosicion(1);
            activarAdornos();
            timePulsacionAcum = 0;
        }

        float action = Input.GetAxis("Fire1P1");
        if (action != 0 && timePulsacionAcum >= timePulsacion && runAction == false)
        {
            items[posicionActual].SendMessage("RunAction");
            // runAction is private and never reset in this class, so each menu instance fires at
            // most one item action.
            runAction = true;
            timePulsacionAcum = 0;
        }
        float action2 = Input.GetAxis("Fire1P2");
        if (action2 != 0 && timePulsacionAcum >= timePulsacion && runAction == false)
        {
            items[posicionActual].SendMessage("RunAction");
            runAction = true;
            timePulsacionAcum = 0;
        }
        if (parpadear)
        {
            // Blink cycle: the group is hidden for timeParpadeo seconds, then shown until twice
            // that, then the timer restarts; with 0.5 that gives 0.5 s off and 0.5 s on.
            if (timeParpadeoAcum < timeParpadeo)
                gestionParpadeo(false);
            else
            {
                gestionParpadeo(true);
                if (timeParpadeoAcum >= timeParpadeo * 2)
                    timeParpadeoAcum = 0;
            }

        }      
	}
	
    public void activarAdornos(){
        for (int j = 0; j < adornos.Length; j+=totalAdornos)
        {
            int i = j / totalAdornos;
            for (int x = 0; x < totalAdornos; x++)
            {
                // Group i covers adornos[i*totalAdornos] up to
                // adornos[i*totalAdornos+totalAdornos-1]; with 2 per group and position 1, indices
                // 2 and 3 are shown and all others hidden.
                adornos[i*totalAdornos + x].SetActive(i == posicionActual);
            }
        }
    }
    private void cambiarPosicion(int cuanto)
    {
        int l = items.Length;
        // Adding l before the modulo keeps the index non-negative: from 0 with -1 and 3 items,
        // (0-1+3)%3 = 2.
        posicionActual = (posicionActual + cuanto + l) % l;
        
    }

    public void gestionParpadeo(bool val)
    {
        for (int x = 0; x < totalAdornos; x++)
        {
            adornos[posicionActual * totalAdornos + x].SetActive(val);
        }
    }
}

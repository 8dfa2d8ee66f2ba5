using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The board is m_tablero[lane][column], built chunk by chunk along +X.
/// </summary>
public class GeneradorTile : MonoBehaviour {

	// tile1 start (0, 0, 0)

	//Private Variables
	private List<List<Tile> > m_tablero;
	private float ultimaPosicionX = 0;
	private int ultimoInstanciado = 0;

	//Public Variables
	public GameObject tileEmpty;
	public GameObject tileHueco;
	public GameObject[] Obstaculos;
	public GameObject[] items;
	public GameObject tileIntercambio;
	public GameObject tileBarrancoDown;
	public GameObject tileBarrancoUp;
	public GameObject piedraFlotante;

	//Procedural Stuff
	public int m_numeroCarriles = 3;
	public float m_Arboles = 0.3f;
	public float m_Item = 0.3f;
	public int m_ItemsAlineados = 1;
	public float[] m_porcentajeItem = {0.25f, 0.25f, 0.25f, 0.25f}; // Tormenta, Meteoritos, Oscuridad, Hueco
	public int intercambio = 20;
	public int espacioEntreObstaculos = 3;
	private int espacioActuales = 3;

	//Ajustes Piedras Flotantes
	public float porcentajePiedra = 0.8f;
	public float alturaMaxima = 10.0f;
	public float alturaMinima = 1.0f;
	public int totalPiedras = 3;
	//A cuantas unidades debajo de los objetos seran creados
	public float alturaObjeto = 1.0f;

	public int tamMargen = 3;

	// Use this for initialization
	void Start () {
		// Lane lists must exist before the margin appends to them, and the margin must come before
		// the first chunk.
		crearTablero ();

		// The first column is centered at half a tile on X, so floor(x / tile width) in getTile
		// gives its index.
		ultimaPosicionX = tileEmpty.renderer.bounds.size.x/2;

		setSeedRandom ();

		generarMargenSeguridad ();

		// Two chunks up front; each also adds its own margin, so the board opens with 2 *
		// tamMargen untouchable columns.
		generarMundo ();
		generarMundo ();
	}

	void setSeedRandom(){
		// The cast keeps only the low 32 bits of the tick count, which may be negative; any int is
		// a usable seed.
		int seed =(int) DateTime.Now.Ticks;
		UnityEngine.Random.seed = seed;
	}
	
	// Genera la posicion para los tiles en el tablero
	public string generaStringTile(int i, int j){
		// Tile names read "lane-column", e.g. (1, 12) gives "1-12"; setHueco looks tiles up by
		// this name.
		return i + "-" + j;
	}

	// Genera posicion en el tablero de los objetos
	public string generaStringObjeto(int i, int j){
		return i + "#" + j;
	}



	//Inicializa con empty tiles
	void crearTablero(){
		m_tablero = new List<List<Tile>>();
		// Every later step appends to all lanes together, so the lane lists stay the same length.
		for (int i = 0; i < m_numeroCarriles; i++) {
			m_tablero.Add(new List<Tile>());
		}
	}

	//Crea las margenes de seguridad 
	void generarMargenSeguridad(){
		for (int i = 0; i < tamMargen; i++)
		{
			for(int j = 0; j < m_numeroCarriles; j++){
				Tile t = new Tile ();
				t.Intocable = true;
				m_tablero[j].Add(t);
			}
		}
	}
	
	/// <summary>
	/// Appends one chunk: tamMargen safe columns, intercambio random columns and one swap column;
	/// the defaults give 3 + 20 + 1 = 24.
	/// </summary>
	public void generarMundo(){
		bool ultimoItemCreado = false;
		generarMargenSeguridad();
		for (int i = 0; i < intercambio; i++) {
			int arboles = 0;
			int items = 0;
			// Whether the previous column had an item; used below to lift the block after one
			// skipped column.
			bool actualCreado = ultimoItemCreado;
			bool arbolCreado = false;
			for(int j = 0; j < m_numeroCarriles; j++){
				Tile t = new Tile();
				// Trees allow at most m_numeroCarriles - 2 per column, so one with 3 lanes and
				// none with 2 or fewer. espacioActuales also requires espacioEntreObstaculos
				// tree-free columns between tree columns, and it carries across chunks.
				if(UnityEngine.Random.value < m_Arboles && 
				   //No mas de m_numeroCarriles - 2 arboles por linea
				   arboles < m_numeroCarriles - 2 && espacioActuales >= espacioEntreObstaculos){
					t.TipoTile = Tile.tipoTile.OBSTACULO;
					t.Intocable = true;
					arboles++;
					arbolCreado = true;
				}
				//Si No hay arboles y no esta intocable (hueco)
				else if(UnityEngine.Random.value < m_Item && items < m_ItemsAlineados && !ultimoItemCreado)
				{
					// Items go only on tiles without a tree; setting ultimoItemCreado blocks
					// further items in this column and the next.
					creaItem(t);
					items++;
					ultimoItemCreado = true;
				}
				//Anadimos el tile a la lista
				m_tablero[j].Add(t);
			}
			//Si creamos item en la linea anterior, la siguiente puede volver a tenerlos
			if(actualCreado){
				ultimoItemCreado = false;
			}

			if(arbolCreado){
				espacioActuales = 0;
			}
			else{
				espacioActuales ++;
			}
		}
		//LAST LINE ALWAYS EMPTY FOR INTERCAMBIO
		for (int i = 0; i < m_numeroCarriles; i++) {	
			Tile t = new Tile();
			t.Intercambio = true;
			m_tablero[i].Add(t);
		}
		// Only columns not yet instantiated are built; see ultimoInstanciado.
		instanciarMundo();
	}

	void creaItem(Tile t)
	{
		t.Item = true;

		// Cumulative pick: with four 0.25 weights, rand 0.6 passes 0.25 and 0.5, stops at 0.75 and
		// yields NOCHE. The cap at 3 keeps the index inside four entries even if the weights sum
		// below rand.
		float rand = UnityEngine.Random.value;
		float porcentajeActual = m_porcentajeItem[0];
		int itemCreado = 0;

		while(porcentajeActual <= rand && itemCreado < 3)
		{
			itemCreado++;
			porcentajeActual += m_porcentajeItem[itemCreado];
		}

		switch (itemCreado) {
		case 0:
			t.TipoItem = Tile.tipoItem.TORMENTA;
			break;
		
		case 1:
			t.TipoItem = Tile.tipoItem.METEORITO;
			break;

		case 2:
			t.TipoItem = Tile.tipoItem.NOCHE;
			break;
		
		case 3:
			t.TipoItem = Tile.tipoItem.HUECO;
			break;
		}
	}
	
	
	void instanciarMundo(){
		
		//Getting Base Tile size
		Renderer rend = tileEmpty.renderer;
		float tileSizeX = rend.bounds.size.x;
		float tileSizeZ = rend.bounds.size.z;
		
		//Getting Base Tile Height opposite (works only when tiles are horizontal)
		// TILES CENTERED -> tileHeight /2 = tileSize Z/2
		float height = tileSizeZ / 2;
		
		float posX = ultimaPosicionX;

		// Stops before the last column, the swap column, which is built below with its own prefab.
		for (int i = ultimoInstanciado; i < m_tablero[0].Count - 1; i++) {
			// Along Z the row runs: lower ravine at -tile/2, lane k at tile/2 + k * tile, then the
			// upper ravine. Depth 2 with 3 lanes gives -1, 1, 3, 5, 7.
			height = tileSizeZ / 2;
			//Positions rule 1) Step atras
			height -= tileSizeZ;
			GameObject barrancoInferior = Instantiate(tileBarrancoDown, new Vector3(posX, 0, height), Quaternion.identity) as GameObject;
			barrancoInferior.name = "BarrancoInferior";
			//Positions rule 3) Reset posicion
			height += tileSizeZ;

			for(int carril = 0; carril < m_numeroCarriles; carril++){

				Vector3 pos = new Vector3(posX, 0, height);
				GameObject tile;

				switch(m_tablero[carril][i].TipoTile){
				case Tile.tipoTile.OBSTACULO: 
					// Obstacle tiles still get a floor tile, with the obstacle placed on top.
					tile = Instantiate(tileEmpty, pos, Quaternion.identity) as GameObject;
					instanciaObstaculo(posX, height);
					break;
				default:
				case Tile.tipoTile.EMPTY:
					tile = Instantiate(tileEmpty, pos, Quaternion.identity) as GameObject;
					if(m_tablero[carril][i].Item){
						instanciaItem(m_tablero[carril][i].TipoItem, posX , height, i, carril);
					}
					break;
				}

				tile.name = generaStringTile(carril, i);
				
				//Positions rule 1) Step aside
				height += tileSizeZ;
			}

			GameObject barrancoSuperior = Instantiate(tileBarrancoUp, new Vector3(posX, 0, height), Quaternion.identity) as GameObject;
			barrancoSuperior.name = "BarrancoSuperior";

			//Update poisition X
			posX += tileSizeX;
		}

		height = tileSizeZ / 2;
		//Positions rule 1) Step atras
		height -= tileSizeZ;

		GameObject barrancoInferiorIntercambio = Instantiate(tileBarrancoDown, new Vector3(posX, 0, height), Quaternion.identity) as GameObject;
		barrancoInferiorIntercambio.name = "BarrancoInferior";

		//Positions rule 3) Reset posicion
		height += tileSizeZ;

		for(int i = 0; i < m_numeroCarriles; i++){
			//TILES CENTERED -> tile position = (positionX, positionY, positionZ)
			Vector3 pos = new Vector3(posX, 0, height);
			// IMPORTANT!!!!!!!!!!!!!!!!
			// ROTATION SET TO (0, 90, 0) because we change the order the asset to fit the procedural creation.
			// DO NOT CHANGE THE ROTATION
			// increment height
			Quaternion rot = Quaternion.Euler(new Vector3(0, 90, 0));
			GameObject tile = Instantiate(tileIntercambio, pos, rot) as GameObject;	
			height += tileSizeZ;	
			tile.name = generaStringTile(i, m_tablero[0].Count - 1);
		}

		GameObject barrancoSuperiorIntercambio = Instantiate(tileBarrancoUp, new Vector3(posX, 0, height), Quaternion.identity) as GameObject;		
		barrancoSuperiorIntercambio.name = "BarrancoSuperior";


		//Update poisition X
		posX += tileSizeX;
		// Stones cover the X span just built; both fields then advance so the next call starts
		// after it.
		instanciarPiedrasFlotantes(ultimaPosicionX, posX);
		ultimaPosicionX = posX;
		ultimoInstanciado = m_tablero [0].Count;
	}

	void instanciaItem(Tile.tipoItem tipo, float posX, float posZ, int i, int j){
		Vector3 pos = new Vector3 (posX, alturaObjeto, posZ);
		GameObject obj;
		switch (tipo) {
		case Tile.tipoItem.TORMENTA:
			// items needs at least four prefabs in enum order: TORMENTA, METEORITO, NOCHE, HUECO.
			obj = Instantiate (items [0], pos, Quaternion.identity) as GameObject;
			break;
		
		case Tile.tipoItem.METEORITO:
			obj = Instantiate (items [1], pos, Quaternion.identity) as GameObject;
			break;
		
			case Tile.tipoItem.NOCHE:
			obj = Instantiate (items [2], pos, Quaternion.identity) as GameObject;
			break;
		
		default:
		case Tile.tipoItem.HUECO:
			obj = Instantiate (items [3], pos, Quaternion.identity) as GameObject;
			break;
		}
		// Named "lane#column" so setHueco can find and remove it.
		obj.name = generaStringObjeto(j, i);
	}

	void instanciaObstaculo(float posX, float posZ){
		// Integer Range excludes its upper bound, so index is always a valid slot; an empty array
		// has none.
		int index = UnityEngine.Random.Range (0, Obstaculos.Length);
		
		// Random Angle Height, AngleX, AngleZ
		int angulo = UnityEngine.Random.Range(0, 360);
		angulo = 0;
		Vector3 pos = new Vector3 (posX, 0, posZ);
		Instantiate (Obstaculos [index], pos, Quaternion.Euler (0, angulo, 0));
	}

	//Instancia n piedras flotantes en 2d entre x1 y x2
	void instanciarPiedrasFlotantes(float origenX, float destinoX){
		Debug.Log ("instanciar piedras");
		float step = origenX;
		// The bound is inclusive. Each column step makes totalPiedras tries at porcentajePiedra,
		// so the defaults expect 3 * 0.8 = 2.4 stones.
		while(step <= destinoX)
		{
			//por cada uno de los totalPiedras a probar   
			for(int i = 0; i < totalPiedras; i++){
				//Probabilidad de instanciar una exitosamente
				if(UnityEngine.Random.value <= porcentajePiedra){
					//Genera una altura dentro de los rangos para la posicion Y
					float posY = UnityEngine.Random.Range(alturaMinima, alturaMaxima);

					//Coordenada Z fija (limitada en 2d)
					float posZ = -tileEmpty.renderer.bounds.size.z / 2;

					//Para hacer delay de origen del tile de spawn por defecto
					float variacionNatural = UnityEngine.Random.Range(-0.5f, 0.5f);

					// Z stays on the lower ravine row, -tile depth / 2, so the stones sit on one
					// plane.
					Vector3 pos = new Vector3(step + variacionNatural, posY, posZ);

					Quaternion rot = Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0,360));

					Instantiate(piedraFlotante, pos, rot);
				}
			}
			//actualiza el paso por el siguiente tile
			step += tileEmpty.renderer.bounds.size.x;
		}
	}

	public void setHueco(Transform t){
		Vector2 tile = getTile (t);
		int i = Mathf.FloorToInt (tile.x);
		int j = Mathf.FloorToInt (tile.y);
		// A tile already Intocable (margin, tree, earlier hole) is left alone, so repeat calls do
		// nothing. Positions off the board throw ArgumentOutOfRangeException.
		if (!m_tablero [j] [i].Intocable) {
			//Get tile por position
			GameObject tLoc = GameObject.Find(generaStringTile(j, i));
			Destroy (tLoc);
			//Buscar si existe Item y destruirlo
			GameObject oLoc = GameObject.Find(generaStringObjeto(j, i));
			Destroy (oLoc);
			//Generar HUECO en la posicion
			Vector2 pos = getTilePosition(i, j);
			Vector3 v3 = new Vector3(pos.x, 0, pos.y);
			Instantiate(tileHueco, v3, Quaternion.identity);
			//Marcar tile como Descartado
			m_tablero[j][i].Intocable = true;
			m_tablero[j][i].TipoTile = Tile.tipoTile.HUECO;
		}
	}

	public bool esIntocable(Transform t){		
		Vector2 tile = getTile (t);
		int i = Mathf.FloorToInt (tile.x);
		int j = Mathf.FloorToInt (tile.y);
		return m_tablero [j] [i].Intocable;
	}

	public Vector2 getTile(Transform t){
		// Returns fractional indices (column, lane): position (7.5, _, 3.2) with 2 x 2 tiles gives
		// (3.75, 1.6).
		float i = t.position.x / tileEmpty.renderer.bounds.size.x;
		float j = t.position.z / tileEmpty.renderer.bounds.size.z;
		return new Vector2 (i, j);
	}

	//Devuelve (x, z)
	public Vector2 getTilePosition(int i, int j){
		// Center of tile (i, j) as (x, z): with 2 x 2 tiles, (3, 1) gives (7, 3).
		float posX = i * tileEmpty.renderer.bounds.size.x; 
		float posZ = j * tileEmpty.renderer.bounds.size.z; 

		//CENTERED
		posX += tileEmpty.renderer.bounds.size.x / 2;
		posZ += tileEmpty.renderer.bounds.size.z / 2;

		return new Vector2 (posX, posZ);
	}

	public Vector3[] calcularPuntoSpawn(int carrilInicial){

        Vector3[] retorno = new Vector3[2];

		// The lane goes in as the first index and the components are swapped, putting the lane on
		// Z. With 2 x 2 tiles, lane 1 gives (1, 0, 3) and (11, 0, 3).
		Vector2 newPos = getTilePosition (carrilInicial, 0);
        retorno[0] = new Vector3(newPos.y, 0, newPos.x);

		newPos = getTilePosition (carrilInicial, 5);
        retorno[1] = new Vector3(newPos.y, 0, newPos.x);

        return retorno;
	}

	public float posicionZCarril(int carril){
		// Same lane-as-first-index formula: with 2-unit tiles, lane 1 gives 3.
		return getTilePosition (carril, 0).x;
	}
}

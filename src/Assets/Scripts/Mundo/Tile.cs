/*
 * Data for one cell of the generated board: its terrain kind, whether it holds an item and which
 * one, and flags for the swap row and for cells that powers may not alter.
 */
using UnityEngine;

public class Tile {
		public enum tipoTile {EMPTY, OBSTACULO, HUECO};
		public enum tipoItem {TORMENTA, METEORITO, NOCHE, HUECO};
		private bool hayItem;
		private bool esIntercambio;
		private bool esIntocable;
		public tipoTile m_tipoTile;
		private tipoItem m_tipoItem;

		public Tile(tipoTile mTile, tipoItem mItem){
			TipoTile = mTile;
			TipoItem = mItem;
			hayItem = false;
			Intercambio = false;
		}

		public Tile(tipoItem mItem){
			TipoTile = tipoTile.EMPTY;
			TipoItem = mItem;
			hayItem = false;
			Intercambio = false;
		}

		public Tile(tipoTile mTile){
			TipoTile = mTile;
			hayItem = false;
			Intercambio = false;
		}

		/// <summary>
		/// The constructors leave Intocable false; TipoItem stays TORMENTA, the first enum value,
		/// when no item is given.
		/// </summary>
		public Tile(){
			TipoTile = tipoTile.EMPTY;
			hayItem = false;
			Intercambio = false;
		}

		public bool Intercambio{
			get{return esIntercambio;}
			set{esIntercambio = value;}
		}

		public bool Item{
			get{return hayItem;}
			set{hayItem = value;}
		}

		public bool Intocable{
			get{return esIntocable;}
			set{esIntocable = value;}
		}

		public tipoTile TipoTile{
			get{return m_tipoTile;}
			set{m_tipoTile = value;}
		}

		public tipoItem TipoItem{
			get{return m_tipoItem;}
			set{m_tipoItem = value;}
		}
}

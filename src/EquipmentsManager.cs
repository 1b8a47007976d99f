/*
 * Serves a hard-coded equipment catalogue and answers filtered queries over it. Every query calls
 * AvailableEquipments, which builds fresh GLEquipment objects on each call, so changes made to
 * returned items never carry into later calls. AvailableEquipmentsByCategory filters by category
 * and level. The id and texture methods project that result and keep catalogue order, so their
 * arrays line up index by index. GetEquipmentById scans the whole catalogue regardless of level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentsManager {

	/// <summary>
	/// The category match uses case-sensitive Equals against the catalogue's "Hats", "Gloves" and
	/// "Shorts", so "hats" matches nothing. A null category never equals a stored name, so the
	/// result is empty. The level test is inclusive: an item whose minimumLevel equals level is
	/// returned.
	/// </summary>
	public static GLEquipment[] AvailableEquipmentsByCategory(string category, int level){
		List<GLEquipment> equipments = new List<GLEquipment>();
		
		List<GLEquipment> availableEquipments = AvailableEquipments();
		foreach (GLEquipment equipment in availableEquipments) {
			if (equipment.category.Equals(category) && equipment.minimumLevel <= level) {
				equipments.Add(equipment);
			}
		}

		return equipments.ToArray();
	}

	/// <summary>
	/// Uses the same filter and order as AvailableEquipmentsByCategory, so ids[i] belongs to the
	/// item at index i there.
	/// </summary>
	public static int[] AvailableEquipmentsIdsByCategory(string category, int level) {
		List<int> ids = new List<int>();

		GLEquipment[] equipments = AvailableEquipmentsByCategory(category, level);
		foreach (GLEquipment equipment in equipments) {
			ids.Add(equipment.id);
		}

		return ids.ToArray();
	}

	/// <summary>
	/// The folder is the lower-cased category, e.g. "Hats" becomes "hats", the same folder name
	/// EquipmentScript loads sprites from. Each item yields one texture, named by its image field,
	/// in the same order as the id array.
	/// </summary>
	public static Texture2D[] LoadEquipmentImagesByCategory(string category, int level) {
		List<Texture2D> textures = new List<Texture2D>();
		
		GLEquipment[] equipments = AvailableEquipmentsByCategory(category, level);
		foreach (GLEquipment equipment in equipments) {
			textures.Add(SpriteHelper.LoadTexture2DByName(category.ToLower(),equipment.image));
		}
		
		return textures.ToArray();
	}

	/// <summary>
	/// On no match this returns a new default GLEquipment, not null, so callers cannot test for
	/// null to detect an unknown id. The loop does not break, so if an id were listed twice the
	/// later entry would win.
	/// </summary>
	public static GLEquipment GetEquipmentById(int id) {

		GLEquipment item = new GLEquipment();
		foreach (GLEquipment equipment in EquipmentsManager.AvailableEquipments()) {
			if (equipment.id == id) {
				item = equipment;
			}
		}
		return item;
	}

	/// <summary>
	/// Ids are grouped by category in thousands: 1xxx hats, 2xxx gloves, 3xxx shorts. The order of
	/// these Add calls is the order every filter returns; for example, 2002 comes before 2001.
	/// </summary>
	public static List<GLEquipment> AvailableEquipments() {
		var equipments = new List<GLEquipment>();
		equipments.Add(new GLEquipment(1010,"Hats",10,0,1,5));
		equipments.Add(new GLEquipment(1011,"Hats",10,0,1,5));
		equipments.Add(new GLEquipment(1012,"Hats",10,0,1,5));
		equipments.Add(new GLEquipment(1013,"Hats",20,0,1,5));
		equipments.Add(new GLEquipment(1014,"Hats",20,0,1,5));
		equipments.Add(new GLEquipment(1015,"Hats",20,0,1,5));
		equipments.Add(new GLEquipment(1020,"Hats",30,0,1,10));
		equipments.Add(new GLEquipment(1021,"Hats",30,0,1,10));
		equipments.Add(new GLEquipment(1022,"Hats",30,0,1,10));
		equipments.Add(new GLEquipment(1023,"Hats",40,0,1,10));
		equipments.Add(new GLEquipment(1024,"Hats",40,0,1,10));
		equipments.Add(new GLEquipment(1025,"Hats",40,0,1,10));
		equipments.Add(new GLEquipment(1026,"Hats",60,0,1,20));
		equipments.Add(new GLEquipment(1027,"Hats",60,0,1,20));
		equipments.Add(new GLEquipment(1028,"Hats",60,0,1,20));
		equipments.Add(new GLEquipment(1029,"Hats",80,0,1,20));
		equipments.Add(new GLEquipment(1031,"Hats",80,0,1,20));
		equipments.Add(new GLEquipment(1032,"Hats",80,0,1,20));
		equipments.Add(new GLEquipment(1033,"Hats",100,1,1,30));
		equipments.Add(new GLEquipment(1034,"Hats",100,1,1,30));
		equipments.Add(new GLEquipment(1035,"Hats",100,1,1,30));
		equipments.Add(new GLEquipment(1036,"Hats",120,2,1,30));
		equipments.Add(new GLEquipment(1037,"Hats",120,2,1,30));
		equipments.Add(new GLEquipment(1038,"Hats",120,2,1,30));
		equipments.Add(new GLEquipment(1051,"Hats",150,3,1,40));
		equipments.Add(new GLEquipment(1052,"Hats",150,3,1,40));
		equipments.Add(new GLEquipment(1053,"Hats",150,3,1,40));
		equipments.Add(new GLEquipment(1054,"Hats",180,4,1,40));
		equipments.Add(new GLEquipment(1055,"Hats",180,4,1,40));
		equipments.Add(new GLEquipment(1056,"Hats",180,4,1,40));
		equipments.Add(new GLEquipment(1057,"Hats",210,5,1,40));
		equipments.Add(new GLEquipment(1058,"Hats",210,5,1,40));
		equipments.Add(new GLEquipment(1059,"Hats",210,5,1,40));
		equipments.Add(new GLEquipment(2000,"Gloves",10,0,0,5));
		equipments.Add(new GLEquipment(2002,"Gloves",10,0,0,5));
		equipments.Add(new GLEquipment(2001,"Gloves",10,0,0,5));
		equipments.Add(new GLEquipment(2003,"Gloves",20,0,0,5));
		equipments.Add(new GLEquipment(2004,"Gloves",20,0,0,5));
		equipments.Add(new GLEquipment(2005,"Gloves",20,0,0,5));
		equipments.Add(new GLEquipment(2010,"Gloves",30,0,0,10));
		equipments.Add(new GLEquipment(2011,"Gloves",30,0,0,10));
		equipments.Add(new GLEquipment(2012,"Gloves",40,0,0,10));
		equipments.Add(new GLEquipment(2013,"Gloves",40,0,0,10));
		equipments.Add(new GLEquipment(2014,"Gloves",40,0,0,10));
		equipments.Add(new GLEquipment(2020,"Gloves",60,0,0,20));
		equipments.Add(new GLEquipment(2021,"Gloves",60,0,0,20));
		equipments.Add(new GLEquipment(2022,"Gloves",60,0,0,20));
		equipments.Add(new GLEquipment(2023,"Gloves",80,0,0,20));
		equipments.Add(new GLEquipment(2024,"Gloves",80,0,0,20));
		equipments.Add(new GLEquipment(2025,"Gloves",80,0,0,20));
		equipments.Add(new GLEquipment(2026,"Gloves",100,1,0,30));
		equipments.Add(new GLEquipment(2027,"Gloves",100,1,0,30));
		equipments.Add(new GLEquipment(2028,"Gloves",120,2,0,30));
		equipments.Add(new GLEquipment(2029,"Gloves",120,2,0,30));
		equipments.Add(new GLEquipment(2051,"Gloves",150,3,0,40));
		equipments.Add(new GLEquipment(2052,"Gloves",150,3,0,40));
		equipments.Add(new GLEquipment(2053,"Gloves",150,3,0,40));
		equipments.Add(new GLEquipment(2054,"Gloves",180,4,0,40));
		equipments.Add(new GLEquipment(2055,"Gloves",180,4,0,40));
		equipments.Add(new GLEquipment(2056,"Gloves",210,5,0,40));
		equipments.Add(new GLEquipment(2057,"Gloves",210,5,0,40));
		equipments.Add(new GLEquipment(3000,"Shorts",10,0,2,5));
		equipments.Add(new GLEquipment(3001,"Shorts",10,0,2,5));
		equipments.Add(new GLEquipment(3002,"Shorts",10,0,2,5));
		equipments.Add(new GLEquipment(3003,"Shorts",20,0,2,5));
		equipments.Add(new GLEquipment(3004,"Shorts",20,0,2,5));
		equipments.Add(new GLEquipment(3005,"Shorts",20,0,2,5));
		equipments.Add(new GLEquipment(3010,"Shorts",30,0,2,10));
		equipments.Add(new GLEquipment(3011,"Shorts",30,0,2,10));
		equipments.Add(new GLEquipment(3012,"Shorts",30,0,2,10));
		equipments.Add(new GLEquipment(3013,"Shorts",40,0,2,10));
		equipments.Add(new GLEquipment(3014,"Shorts",40,0,2,10));
		equipments.Add(new GLEquipment(3020,"Shorts",60,0,2,20));
		equipments.Add(new GLEquipment(3021,"Shorts",60,0,2,20));
		equipments.Add(new GLEquipment(3022,"Shorts",80,0,2,20));
		equipments.Add(new GLEquipment(3023,"Shorts",80,0,2,20));
		equipments.Add(new GLEquipment(3030,"Shorts",100,1,2,30));
		equipments.Add(new GLEquipment(3031,"Shorts",100,1,2,30));
		equipments.Add(new GLEquipment(3033,"Shorts",100,1,2,30));
		equipments.Add(new GLEquipment(3034,"Shorts",120,2,2,30));
		equipments.Add(new GLEquipment(3035,"Shorts",120,2,2,30));
		equipments.Add(new GLEquipment(3040,"Shorts",150,3,2,40));
		equipments.Add(new GLEquipment(3041,"Shorts",150,3,2,40));
		equipments.Add(new GLEquipment(3042,"Shorts",180,4,2,40));
		equipments.Add(new GLEquipment(3043,"Shorts",180,4,2,40));
		equipments.Add(new GLEquipment(3044,"Shorts",210,5,2,40));
		equipments.Add(new GLEquipment(3045,"Shorts",210,5,2,40));
		equipments.Add(new GLEquipment(3046,"Shorts",210,5,2,40));

		// The doubling runs on objects just created in this call, so it happens exactly once per
		// call and never compounds across calls. Whatever cost the constructor sets is returned
		// doubled.
		foreach (GLEquipment equipment in equipments) {	
			equipment.cost *= 2;
		}

		return equipments;
	}
}

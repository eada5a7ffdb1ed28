/*
 * Saves and loads ItemController objects with Easy Save 3 as four named int properties: ItemID,
 * TypeOfItem, LevelItem and isUse. Loading matches each saved name, assigns the field and skips
 * names it does not know, so older or extra data still loads. The array type takes the element
 * type's static Instance when it is constructed, so the element type has to exist first.
 */
using UnityEngine;

#pragma warning disable
using System;

namespace ES3Types
{
	[ES3PropertiesAttribute("ItemID", "TypeOfItem", "LevelItem", "isUse")]
	public class ES3Type_ItemController : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_ItemController() : base(typeof(ItemController)){ Instance = this; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemController)obj;
			
			writer.WriteProperty("ItemID", instance.ItemID, ES3Type_int.Instance);
			writer.WriteProperty("TypeOfItem", instance.TypeOfItem, ES3Type_int.Instance);
			writer.WriteProperty("LevelItem", instance.LevelItem, ES3Type_int.Instance);
			// isUse goes through the int serializer like the other three, so it is saved as a
			// number.
			writer.WriteProperty("isUse", instance.isUse, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemController)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemID":
						instance.ItemID = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TypeOfItem":
						instance.TypeOfItem = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "LevelItem":
						instance.LevelItem = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "isUse":
						instance.isUse = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Consumes the unknown property's value so the next name is read from the
						// right place.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Fresh object filled by the overload above; fields absent from the data keep the values
		/// new ItemController() gives them.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemController();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3Type_ItemControllerArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3Type_ItemControllerArray() : base(typeof(ItemController[]), ES3Type_ItemController.Instance)
        {
            Instance = this;
        }
    }
}

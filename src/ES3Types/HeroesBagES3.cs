/*
 * Saves and loads HeroesBag objects with Easy Save 3 as seven named int properties. Writing emits
 * BagID and then IDItem1 to IDItem6 in a fixed order. Reading walks the property names found in
 * the saved data, so their order there does not matter; names not present leave those fields at
 * their current values. The array type picks up the element type's static Instance, so the element
 * type must be constructed first.
 */
using UnityEngine;

#pragma warning disable
using System;

namespace ES3Types
{
	[ES3PropertiesAttribute("BagID", "IDItem1", "IDItem2", "IDItem3", "IDItem4", "IDItem5", "IDItem6")]
	public class ES3Type_HeroesBag : ES3ObjectType
	{
		/// <summary>
		/// Assigned by the constructor and null until then; ES3Type_HeroesBagArray reads it when it
		/// is built.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3Type_HeroesBag() : base(typeof(HeroesBag)){ Instance = this; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HeroesBag)obj;
			
			writer.WriteProperty("BagID", instance.BagID, ES3Type_int.Instance);
			writer.WriteProperty("IDItem1", instance.IDItem1, ES3Type_int.Instance);
			writer.WriteProperty("IDItem2", instance.IDItem2, ES3Type_int.Instance);
			writer.WriteProperty("IDItem3", instance.IDItem3, ES3Type_int.Instance);
			writer.WriteProperty("IDItem4", instance.IDItem4, ES3Type_int.Instance);
			writer.WriteProperty("IDItem5", instance.IDItem5, ES3Type_int.Instance);
			writer.WriteProperty("IDItem6", instance.IDItem6, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeroesBag)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BagID":
						instance.BagID = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem1":
						instance.IDItem1 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem2":
						instance.IDItem2 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem3":
						instance.IDItem3 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem4":
						instance.IDItem4 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem5":
						instance.IDItem5 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IDItem6":
						instance.IDItem6 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// An unrecognized name still has a value in the stream, so it is skipped
						// to keep the reader lined up with the next property.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new HeroesBag and fills it through the overload above, so both reading paths
		/// share one name switch.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HeroesBag();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3Type_HeroesBagArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is captured from ES3Type_HeroesBag.Instance at this moment, not
        /// looked up later.
        /// </summary>
        public ES3Type_HeroesBagArray() : base(typeof(HeroesBag[]), ES3Type_HeroesBag.Instance)
        {
            Instance = this;
        }
    }
}

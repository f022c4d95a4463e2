/*
 * Holds one submitted score: player and game ids, a country code, a signature, a data string, four
 * integer scores, and global and country ranks with their page numbers. toJson writes the
 * identity, score and cheater fields, and fromJson reads a record back, with fixed defaults for
 * missing fields. The storage dictionary keeps only the name, the four scores and the Sagid. Every
 * other field is left at its default after loading from storage.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using IXBERO.Storage;

namespace LanvoRix.QuanoTro
{
	public class ScoreRecord : IStorable, IXBERO.Cloud.IScoreRecord
	{
		private const string UsernameKey = "Username";
		private const string PrimaryScoreKey = "PrimaryScore";
		private const string SecondaryScoreKey = "SecondaryScore";
		private const string TertiaryScoreKey = "TertiaryScore";
		private const string QuaternaryScoreKey = "QuaternaryScore";
		private const string SagidKey = "SagId";

		public string Username { get; set; }
		public string Sauid { get; set; }
		public string Sagid { get; set; }
		/// <summary>
		/// Backed by a plain field instead of an auto-property; reads and writes pass straight
		/// through.
		/// </summary>
		public bool IsCheater { get { return _isCheater; } set { _isCheater = value; } }
		public string GameUuid { get; set; }
		public string CountryCode { get; set; }
		public string Signature { get; set; }
		public string Data { get; set; }

		public int PrimaryScore { get; set; }
		public int SecondaryScore { get; set; }
		public int TertiaryScore { get; set; }
		public int QuaternaryScore { get; set; }

		public int RankPage { get; set; }
		public int CountryRankPage { get; set; }
		public int Rank { get; set; }
		public int CountryRank { get; set; }
		public bool IslandReady { get; set; }

		private bool _isCheater;

		/// <summary>
		/// Builds a new JSON object on each read, so later changes to the record are not reflected
		/// in a result read earlier. Ranks, rank pages and IslandReady are not written.
		/// </summary>
		public JSONValue toJson {
			get {
				JSONObject json = new JSONObject ();
		
				json.Add ("username", new JSONValue (Username));
				json.Add ("sauid", new JSONValue (Sauid));
				json.Add ("sagid", new JSONValue (Sagid));
				json.Add ("gameUuid", new JSONValue (GameUuid));
				json.Add ("countryCode", new JSONValue (CountryCode));
				json.Add ("signature", new JSONValue (Signature));
				json.Add ("data", new JSONValue (Data));
				json.Add ("primaryScore", new JSONValue (PrimaryScore));
				json.Add ("secondaryScore", new JSONValue (SecondaryScore));
				json.Add ("tertiaryScore", new JSONValue (TertiaryScore));
				json.Add ("quaternaryScore", new JSONValue (QuaternaryScore));
				json.Add ("isCheater", new JSONValue (IsCheater));

				return new JSONValue (json);
			}
		}

		public ScoreRecord ()
		{
		}

		#region IStorable implementation

		/// <summary>
		/// Only the name, the scores and the Sagid are read back; a missing key keeps the field's
		/// current value.
		/// </summary>
		void IStorable.FromStorage (IDictionary<string, object> dict)
		{
			if (dict.ContainsKey (UsernameKey))
				Username = (string)dict [UsernameKey];
			
			if (dict.ContainsKey (PrimaryScoreKey))
				PrimaryScore = (int)dict [PrimaryScoreKey];
			
			if (dict.ContainsKey (SecondaryScoreKey))
				SecondaryScore = (int)dict [SecondaryScoreKey];

			if (dict.ContainsKey (TertiaryScoreKey))
				TertiaryScore = (int)dict [TertiaryScoreKey];

			if (dict.ContainsKey (QuaternaryScoreKey))
				QuaternaryScore = (int)dict [QuaternaryScoreKey];
						
			if (dict.ContainsKey (SagidKey))
				Sagid = (string) dict [SagidKey];
		}
		
		IDictionary<string, object> IStorable.ToStorage ()
		{
			IDictionary<string, object> result = new Dictionary<string, object> ();
			
			result [UsernameKey] = Username;
			result [PrimaryScoreKey] = PrimaryScore;
			result [SecondaryScoreKey] = SecondaryScore;
			result [TertiaryScoreKey] = TertiaryScore;
			result [QuaternaryScoreKey] = QuaternaryScore;
			result [SagidKey] = Sagid;
			
			return result;
		}
		
		#endregion

		/// <summary>
		/// Returns null unless the value is a JSON object. Missing scores and ranks default to −1
		/// and both rank pages to Int32.MaxValue − 10. A missing name defaults to "UnknownPlayer",
		/// and missing ids, country code and signature to empty strings. Sauid and Data are not
		/// read here, so they stay null even though toJson writes them.
		/// </summary>
		public static ScoreRecord fromJson (JSONValue json)
		{
			if (json.Type.Equals (JSONValueType.Object)) {
				JSONObject usersJson = json.Obj;
				
				return new ScoreRecord {
					Sagid = JSONParse.StringField (usersJson, "sagid", String.Empty),
					GameUuid = JSONParse.StringField (usersJson, "gameUuid", String.Empty),
					CountryCode = JSONParse.StringField (usersJson, "countryCode", String.Empty),
					Signature = JSONParse.StringField (usersJson, "signature", String.Empty),
					PrimaryScore = JSONParse.IntField (usersJson, "primaryScore", -1),
					SecondaryScore = JSONParse.IntField (usersJson, "secondaryScore", -1),
					TertiaryScore = JSONParse.IntField (usersJson, "tertiaryScore", -1),
					QuaternaryScore = JSONParse.IntField (usersJson, "quaternaryScore", -1),
					Rank = JSONParse.IntField (usersJson, "gameRank", -1),
					CountryRank = JSONParse.IntField (usersJson, "countryRank", -1),
					RankPage = JSONParse.IntField (usersJson, "gameRankPage", Int32.MaxValue - 10),
					CountryRankPage = JSONParse.IntField (usersJson, "countryRankPage", Int32.MaxValue - 10),
					Username = JSONParse.StringField (usersJson, "username", "UnknownPlayer"),
					IsCheater = JSONParse.BoolField (usersJson, "isCheater", false)
				};
			}
			
			return null;
		}
	}
	
}

/*
 * Holds a player's profile fields and builds them from a JSON value. fromJson returns null unless
 * the value is a JSON object. Missing fields fall back to empty strings, to false, or to the role
 * "player".
 */
using System;
using Boomlagoon.JSON;

namespace LanvoRix.QuanoTro
{
	public class PlayerNameData
	{
		public string Email { get; set; }
		public string Username { get; set; }
		public string Sauid { get; set; }
		public bool AweberSubscription { get; set; }
		public string Role { get; set; }

		public PlayerNameData ()
		{
        }

        /// <summary>
        /// The Sauid value is read from the key "sauId", spelled with a capital I.
        /// </summary>
        public static PlayerNameData fromJson (JSONValue json)
		{
			if (json.Type.Equals (JSONValueType.Object)) {
				JSONObject usersJson = json.Obj;
				
				return new PlayerNameData {
					Sauid = JSONParse.StringField (usersJson, "sauId", String.Empty),
					Username = JSONParse.StringField (usersJson, "username", String.Empty),
					Email = JSONParse.StringField (usersJson, "email", String.Empty),
					AweberSubscription = JSONParse.BoolField (usersJson, "aweberSubscription", false),
					Role = JSONParse.StringField (usersJson, "role", "player")
				};
			}
			
			return null;
		}
	}
}

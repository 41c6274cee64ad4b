// Stand-in for the game's server: its settings file, stubs/GameServer/settings.json, which the console
// program reads at start. Each key names a public field of the server (inspectionErrorCode, notice,
// noticeUrl, grandPrixStatus, contents); "accounts" names, by user id, accounts made at start with the
// public fields of GameServer.Account that it gives (blockExpire, dormant, lastWeek, best, ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
	static readonly JsonSerializerOptions s_Settings = new JsonSerializerOptions { IncludeFields = true };

	public void LoadSettings(string path)
	{
		JsonObject settings = (JsonObject)JsonNode.Parse(File.ReadAllText(path));
		lock (m_Lock)
		{
			foreach (KeyValuePair<string, JsonNode> pair in settings)
			{
				if (pair.Key != "accounts")
				{
					Assign(this, pair.Key, pair.Value);
					continue;
				}
				foreach (KeyValuePair<string, JsonNode> user in (JsonObject)pair.Value)
				{
					Account a = AccountByUser(user.Key) ?? CreateAccount(user.Key);
					foreach (KeyValuePair<string, JsonNode> field in (JsonObject)user.Value)
					{
						Assign(a, field.Key, field.Value);
					}
				}
			}
		}
	}

	static void Assign(object target, string name, JsonNode value)
	{
		FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if (field == null)
		{
			throw new ArgumentException("settings: " + target.GetType().Name + " has no field " + name);
		}
		field.SetValue(target, value.Deserialize(field.FieldType, s_Settings));
	}
}

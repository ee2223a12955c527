// Stand-in for the game server: answers POST /<controller>/<action> from data.json, its users kept in a state file beside it, and GET /resource/* with a blank PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

// Settings: --urls (or ASPNETCORE_URLS), else GAME_SERVER_URL, else http://127.0.0.1:5080;
// GAME_SERVER_DATA (data file, default data.json beside the program; users are kept in <data>.state.json beside it); GAME_SERVER_FAIL (controller/action[,...] answering 503).
var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
	builder.WebHost.UseUrls(Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080");
var app = builder.Build();
var server = new GameServer(Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data.json"),
	Environment.GetEnvironmentVariable("GAME_SERVER_FAIL"));

app.MapGet("/resource/{**path}", () => Results.Bytes(GameServer.BlankPng, "image/png"));
app.MapPost("/{**path}", async (HttpContext ctx, string path) => {
	var f = new Form { Base = ctx.Request.Scheme + "://" + ctx.Request.Host };
	if (ctx.Request.HasFormContentType)
		foreach (var p in await ctx.Request.ReadFormAsync())
			f.V[p.Key] = p.Value.ToString();
	var seg = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
	var (status, envelope) = seg.Length < 2 ? (404, GameServer.Envelope(404, new JsonObject(), "no controller/action"))
		: server.Handle(seg[^2], seg[^1], f);
	ctx.Response.StatusCode = status;
	ctx.Response.ContentType = "application/json; charset=utf-8";
	await ctx.Response.WriteAsync(envelope.ToJsonString(GameServer.JsonOut));
});
app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("[GameServer] game server stand-in listening on " + string.Join(", ", app.Urls)));
app.Run();

/// <summary>The posted form fields, read leniently (numbers or True/False as text).</summary>
class Form
{
	public Dictionary<string, string> V = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	public string Base;

	public string Str(string k)
	{
		return V.TryGetValue(k, out var s) ? s : null;
	}

	public int Int(string k)
	{
		var s = Str(k);
		if (s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
			return (int)d;
		if (bool.TryParse(s, out var b))
			return b ? 1 : 0;
		throw new ApiError(400, "bad or missing field " + k);
	}
}

class ApiError : Exception
{
	public int Code;

	public ApiError(int code, string message) : base(message)
	{
		Code = code;
	}
}

class GameServer
{
	public static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC");
	// Rooms unlock one step at a time up to the third (BG slots 1..3).
	const int RoomStepMax = 3;
	public static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	readonly JsonObject master;
	readonly JsonObject template;
	readonly Dictionary<string, JsonObject> users = new Dictionary<string, JsonObject>();
	readonly Dictionary<string, Func<JsonObject, Form, JsonNode>> handlers;
	readonly string[] fail;
	readonly object gate = new object();
	readonly string statePath;

	public GameServer(string dataPath, string failSetting)
	{
		var data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
		master = data["master"].AsObject();
		template = data["template"].AsObject();
		statePath = Path.ChangeExtension(dataPath, ".state.json");
		if (File.Exists(statePath))
			foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonObject>>(File.ReadAllText(statePath)))
				users[p.Key] = p.Value;
		fail = (failSetting ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		handlers = new Dictionary<string, Func<JsonObject, Form, JsonNode>>(StringComparer.OrdinalIgnoreCase) {
			{ "Index/regist", Regist },
			{ "Index/validate", (u, f) => Validate(f.Str("name")) },
			{ "Index/updateProfile", UpdateProfile },
			{ "Shop/getPayloadID", GetPayloadID },
			{ "Shop/deletePayloadID", DeletePayloadID },
			{ "Shop/getSceneStartData", (u, f) => new JsonObject { ["UserData"] = UserDataOut(u), ["UserItem"] = ItemsOut(u), ["DataShop"] = ShopOut(u) } },
			{ "Shop/BuyItemForAndroid", BuyItemForAndroid },
			{ "Shop/ExchangeItem", ExchangeItem },
			{ "Accessory/init", (u, f) => AccessoryInit(u) },
			{ "Accessory/pickAccessory", PickAccessory },
			{ "Accessory/putAccessory", PutAccessory },
			{ "PutFood/put", PutFood },
			{ "Advertisement/receiveReward", ReceiveReward },
			{ "HomeBg/init", (u, f) => HomeBgOut(u) },
			{ "HomeBg/updateHomeLayout", UpdateHomeLayout },
			{ "Home/init", (u, f) => HomeInit(u) },
			{ "Home/canHeal", CanHeal },
			{ "Home/nadeVoice", NadeVoice },
			{ "Home/superNadenade", SuperNadenade },
			{ "CameraGacha/init", CameraGachaInit },
			{ "CameraGacha/doSelfCameraGasya", DoSelfCameraGasya },
			{ "CameraGacha/doRareGasya", DoRareGasya },
			{ "CameraGacha/doSRTicketGasya", DoSRTicketGasya },
			{ "CameraGacha/getCatList", GetCatList },
			{ "Gift/getAllGifts", (u, f) => Clone(u["gifts"]) },
			{ "Gift/receiveGift", ReceiveGift },
			{ "Gift/receiveManyGifts", ReceiveManyGifts },
			{ "CameraLot/sendUserCatName", SendUserCatName },
			{ "DressUp/init", DressUpInit },
		};
	}

	public static JsonObject Envelope(int code, JsonNode result, string error)
	{
		var e = new JsonObject { ["result_code"] = code, ["result"] = result };
		if (error != null)
			e["error"] = error;
		return e;
	}

	/// <summary>Runs one action for the user named by uniqueID; failures answer a non-200 result_code.</summary>
	public (int, JsonObject) Handle(string controller, string action, Form f)
	{
		string name = controller + "/" + action;
		handlers.TryGetValue(name, out var handler);
		int code = 200;
		string error = null;
		JsonNode result = new JsonObject();
		lock (gate) {
			try {
				if (handler == null)
					throw new ApiError(404, "unknown action " + name);
				if (fail.Contains(name, StringComparer.OrdinalIgnoreCase))
					throw new ApiError(503, "failure set by GAME_SERVER_FAIL");
				JsonObject u = null;
				if (!name.Equals("Index/regist", StringComparison.OrdinalIgnoreCase) && !users.TryGetValue(f.Str("uniqueID") ?? "", out u))
					throw new ApiError(404, "unknown user " + f.Str("uniqueID"));
				result = handler(u, f);
			} catch (ApiError e) {
				code = e.Code;
				error = e.Message;
				result = new JsonObject();
			}
			File.WriteAllText(statePath, JsonSerializer.Serialize(users, JsonOut));
		}
		Console.WriteLine("[GameServer] " + name + " " + (f.Str("uniqueID") ?? "-") + " -> " + code + (error != null ? " " + error : ""));
		return (handler == null ? 404 : 200, Envelope(code, result, error));
	}

	// ---- small helpers over the JSON state ----

	static JsonNode Clone(JsonNode n)
	{
		return n?.DeepClone();
	}

	static int I(JsonNode n)
	{
		if (n == null)
			return 0;
		var v = n.AsValue();
		if (v.TryGetValue(out int i))
			return i;
		return v.TryGetValue(out long l) ? (int)l : (int)v.GetValue<double>();
	}

	static JsonArray A(JsonNode o, string k)
	{
		return o[k].AsArray();
	}

	static IEnumerable<JsonObject> Rows(JsonNode o, string k)
	{
		return A(o, k).Select(n => n.AsObject());
	}

	static void Add(JsonNode o, string k, int by)
	{
		o[k] = I(o[k]) + by;
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	JsonObject MasterRow(string table, string idKey, int id)
	{
		return Rows(master, table).FirstOrDefault(r => I(r[idKey]) == id) ?? throw new ApiError(400, "no " + table + " row " + id);
	}

	static JsonObject Need(JsonObject row, string what)
	{
		return row ?? throw new ApiError(400, what);
	}

	static JsonArray Arr(IEnumerable<JsonNode> items)
	{
		return new JsonArray(items.ToArray());
	}

	// ---- user data ----

	/// <summary>Nade points come back one per np_recover_seconds; np_due is the time of the next one (0 when full),
	/// np_left_time the seconds already passed toward it, as NadePoint reads it.</summary>
	void Regen(JsonObject u)
	{
		var d = u["UserData"];
		int max = I(master["nade_point_max"]);
		int np = I(d["nade_point"]);
		long due = u["np_due"].GetValue<long>();
		long now = Now();
		while (np < max && due <= now) {
			np++;
			due += I(master["np_recover_seconds"]);
		}
		if (np >= max)
			due = 0;
		d["nade_point"] = np;
		u["np_due"] = due;
		d["np_left_time"] = due == 0 ? 0 : I(master["np_recover_seconds"]) - (int)(due - now);
	}

	JsonObject UserDataOut(JsonObject u)
	{
		Regen(u);
		var d = u["UserData"].DeepClone().AsObject();
		d["fish"] = I(d["bell_gold"]);
		d["present_num"] = A(u, "gifts").Count;
		d["house_cat_num"] = HouseCats(u).Count();
		d["katuobushi"] = ItemNum(u, 1);
		d["koukyuKatuobushi"] = ItemNum(u, 2);
		d["saiKoukyuKatuobushi"] = ItemNum(u, 3);
		return d;
	}

	JsonObject Item(JsonObject u, int itemId)
	{
		MasterRow("foods", "item_id", itemId);
		var row = Rows(u, "items").FirstOrDefault(i => I(i["item_id"]) == itemId);
		if (row == null)
			A(u, "items").Add(row = new JsonObject { ["item_id"] = itemId, ["item_num"] = 0 });
		return row;
	}

	int ItemNum(JsonObject u, int itemId)
	{
		return I(Rows(u, "items").FirstOrDefault(i => I(i["item_id"]) == itemId)?["item_num"]);
	}

	JsonArray ItemsOut(JsonObject u)
	{
		return Arr(Rows(master, "foods").Select(m => (JsonNode)new JsonObject {
			["item_id"] = I(m["item_id"]), ["item_num"] = ItemNum(u, I(m["item_id"])),
			["item_name"] = (string)m["item_name"], ["item_detail"] = (string)m["item_detail"] }));
	}

	// ---- cats ----

	IEnumerable<JsonObject> HouseCats(JsonObject u)
	{
		return Rows(u, "cats").Where(c => I(c["place_id"]) > 0);
	}

	/// <summary>A drawn cat as the birth screens read it (catData element).</summary>
	JsonObject CatDataOut(JsonObject m)
	{
		var o = new JsonObject();
		foreach (var k in new[] { "cat_id", "cat_chara_id", "cat_color", "cat_rarity", "cat_name", "cat_comment", "TexNum", "SizeType", "dress_id" })
			o[k] = Clone(m[k]);
		return o;
	}

	/// <summary>A house cat: the user's record joined with its master row and its home place.</summary>
	JsonObject HouseCatOut(JsonObject c)
	{
		var m = MasterRow("cats", "cat_id", I(c["cat_id"]));
		var p = MasterRow("house_places", "place_id", I(c["place_id"]));
		return new JsonObject {
			["user_cat_id"] = I(c["user_cat_id"]), ["cat_id"] = I(c["cat_id"]), ["cat_chara_id"] = I(m["cat_chara_id"]),
			["cat_name"] = (string)c["cat_name"], ["place_id"] = I(c["place_id"]), ["accessory_id"] = I(c["accessory_id"]),
			["anime_type"] = I(c["anime_type"]), ["pos_x"] = Clone(p["pos_x"]), ["pos_y"] = Clone(p["pos_y"]), ["is_left"] = I(p["is_left"]),
			["dress_id"] = I(c["dress_id"] ?? m["dress_id"]), ["TexNum"] = I(m["TexNum"]), ["SizeType"] = I(m["SizeType"]),
		};
	}

	/// <summary>Adds a cat to the user: to a free home place when asked and one is free, else to the cat box. Returns its record.</summary>
	JsonObject AddCat(JsonObject u, JsonObject m, bool toHouse)
	{
		var cats = A(u, "cats");
		int placeId = 0, anime = 1;
		if (toHouse && HouseCats(u).Count() < I(u["UserData"]["house_cat_max"])) {
			var free = Rows(master, "house_places").FirstOrDefault(p => !HouseCats(u).Any(c => I(c["place_id"]) == I(p["place_id"])));
			if (free != null) {
				placeId = I(free["place_id"]);
				anime = I(free["anime_type"]);
			}
		}
		var cat = new JsonObject {
			["user_cat_id"] = cats.Count == 0 ? 1 : cats.Max(c => I(c["user_cat_id"])) + 1, ["cat_id"] = I(m["cat_id"]),
			["cat_name"] = (string)m["cat_name"], ["place_id"] = placeId, ["accessory_id"] = 0, ["anime_type"] = anime,
			["love_lv"] = 1, ["love_exp"] = 0 };
		cats.Add(cat);
		return cat;
	}

	/// <summary>Marks the cat record (or the gift it waits in) that the last draw gave: the one that sendUserCatName names.</summary>
	static void MarkDrawn(JsonObject u, JsonObject row)
	{
		foreach (var r in Rows(u, "cats").Concat(Rows(u, "gifts")))
			r.Remove("drawn");
		row["drawn"] = true;
	}

	static JsonObject PickWeighted(IEnumerable<JsonObject> table)
	{
		var rows = table.ToList();
		int roll = Random.Shared.Next(rows.Sum(r => I(r["weight"])));
		foreach (var r in rows) {
			roll -= I(r["weight"]);
			if (roll < 0)
				return r;
		}
		throw new ApiError(500, "empty draw table");
	}

	/// <summary>Cats a self-camera draw can give: the photo's colour (POST code; 0 = any) up to the rarity its rank allows.</summary>
	List<JsonObject> SelfCameraCandidates(int cameraColor, int rank)
	{
		var colors = master["camera_colors"][cameraColor.ToString()]?.AsArray().Select(I).ToList();
		int maxRarity = rank >= 4 ? 3 : rank >= 2 ? 2 : 1;
		var all = Rows(master, "cats").Where(c => I(c["cat_rarity"]) <= maxRarity).ToList();
		var byColor = all.Where(c => colors == null || colors.Contains(I(c["cat_color"]))).ToList();
		return byColor.Count > 0 ? byColor : all;
	}

	/// <summary>Gives a reward by type code (GiftType); false when it does not fit (cat box full).</summary>
	bool Grant(JsonObject u, int type, int id, int num)
	{
		var d = u["UserData"];
		switch (type) {
			case 1: Add(d, "bell", num); break;
			case 2: Add(d, "bell_gold", num); break;
			case 3: Add(d, "can", num); break;
			case 4: Add(Item(u, id), "item_num", num); break;
			case 5: d["room_step"] = Math.Min(RoomStepMax, I(d["room_step"]) + num); break;
			case 6: AddOwned(u, "accessories_owned", MasterRow("accessories", "acc_id", id), "acc_id"); break;
			case 7: AddOwned(u, "dresses_owned", MasterRow("dresses", "dress_id", id), "dress_id"); break;
			case 8: Add(d, "house_cat_max", num); break;
			case 9:
				var m = MasterRow("cats", "cat_id", id);
				if (A(u, "cats").Count + num > I(u["cat_box_num_max"]))
					return false;
				for (int i = 0; i < num; i++)
					AddCat(u, m, false);
				break;
			case 10: AddOwned(u, "bg_owned", MasterRow("bg_parts", "bg_id", id), "bg_id"); break;
			default: throw new ApiError(400, "unknown reward type " + type);
		}
		return true;
	}

	static void AddOwned(JsonObject u, string list, JsonObject masterRow, string idKey)
	{
		int id = I(masterRow[idKey]);
		if (!A(u, list).Any(n => I(n) == id))
			A(u, list).Add(id);
	}

	/// <summary>A reward's name by type code (GiftType): its master row's name, else the data file's reward_names.</summary>
	string RewardName(int type, int id)
	{
		switch (type) {
			case 4: return (string)MasterRow("foods", "item_id", id)["item_name"];
			case 6: return (string)MasterRow("accessories", "acc_id", id)["name"];
			case 7: return (string)MasterRow("dresses", "dress_id", id)["name"];
			case 9: return (string)MasterRow("cats", "cat_id", id)["cat_name"];
			case 10: return (string)MasterRow("bg_parts", "bg_id", id)["bg_name"];
			default: return (string)master["reward_names"][type.ToString()] ?? throw new ApiError(400, "unknown reward type " + type);
		}
	}

	// ---- Index ----

	JsonNode Regist(JsonObject none, Form f)
	{
		string id = f.Str("uniqueID");
		if (string.IsNullOrEmpty(id))
			throw new ApiError(400, "uniqueID missing");
		if (!users.TryGetValue(id, out var u)) {
			u = template.DeepClone().AsObject();
			u["UserData"]["user_id"] = 1001 + users.Count;
			int left = I(u["UserData"]["np_left_time"]);
			u["np_due"] = I(u["UserData"]["nade_point"]) < I(master["nade_point_max"]) ? Now() + I(master["np_recover_seconds"]) - left : 0L;
			users[id] = u;
		}
		return new JsonObject { ["user_id"] = I(u["UserData"]["user_id"]) };
	}

	JsonObject Validate(string name)
	{
		var rule = master["name_rule"];
		string detail = string.IsNullOrEmpty(name) ? "なまえをいれてにゃ！"
			: name.Length > I(rule["max_length"]) ? "なまえが長すぎるにゃ！\n" + I(rule["max_length"]) + "文字までにゃ"
			: rule["ng_words"].AsArray().Any(w => name.Contains((string)w)) ? "つかえないことばが\nはいってるにゃ！" : "";
		return new JsonObject { ["success"] = detail == "", ["detail"] = detail };
	}

	/// <summary>The profile window's name and birthday, kept in the user's data (Home/init returns them).</summary>
	JsonNode UpdateProfile(JsonObject u, Form f)
	{
		u["UserData"]["player_name"] = f.Str("player_name");
		u["UserData"]["birthday"] = f.Str("birthday");
		return new JsonObject();
	}

	// ---- Shop ----

	JsonNode GetPayloadID(JsonObject u, Form f)
	{
		string payload = Guid.NewGuid().ToString("N");
		A(u, "payloads").Add(payload);
		return new JsonObject { ["payload_id"] = payload };
	}

	JsonNode DeletePayloadID(JsonObject u, Form f)
	{
		var p = A(u, "payloads").FirstOrDefault(n => (string)n == f.Str("payloadID")) ?? throw new ApiError(400, "no such payload");
		A(u, "payloads").Remove(p);
		return new JsonObject();
	}

	JsonObject ShopRow(Form f)
	{
		return MasterRow("shop", "payment_id", f.Int("paymentID"));
	}

	JsonObject ShopAnswer(JsonObject u)
	{
		return new JsonObject { ["UserData"] = UserDataOut(u), ["DataShop"] = ShopOut(u) };
	}

	/// <summary>The shop rows whose reward can still add something: no owned accessory, dress or background part, no room step past the last.</summary>
	JsonArray ShopOut(JsonObject u)
	{
		return Arr(Rows(master, "shop").Where(r => !AddsNothing(u, I(r["item_type"]), I(r["item_id"]))).Select(Clone));
	}

	static bool AddsNothing(JsonObject u, int type, int id)
	{
		string owned = type == 6 ? "accessories_owned" : type == 7 ? "dresses_owned" : type == 10 ? "bg_owned" : null;
		return type == 5 ? I(u["UserData"]["room_step"]) >= RoomStepMax : owned != null && A(u, owned).Any(n => I(n) == id);
	}

	/// <summary>A store purchase: the receipt must carry the store's signature and a payload this user was given and not yet used.</summary>
	JsonNode BuyItemForAndroid(JsonObject u, Form f)
	{
		var row = ShopRow(f);
		if (I(row["payment_type"]) != 1)
			throw new ApiError(400, "not a store item");
		string receipt = f.Str("jsonData") ?? "";
		if (!StoreSigned(receipt, f.Str("signature")))
			throw new ApiError(400, "receipt without the store's signature");
		var p = A(u, "payloads").FirstOrDefault(n => receipt.Contains((string)n)) ?? throw new ApiError(400, "receipt without a pending payload");
		if (!Grant(u, I(row["item_type"]), I(row["item_id"]), I(row["item_num"])))
			throw new ApiError(400, "does not fit");
		A(u, "payloads").Remove(p);
		return ShopAnswer(u);
	}

	/// <summary>The store signs a receipt with SHA1withRSA; its public key (base64 X.509, as the client's billing key) is the data file's store_public_key. Without one nothing is signed.</summary>
	bool StoreSigned(string receipt, string signature)
	{
		var key = (string)master["store_public_key"];
		var sig = new byte[1024];
		if (key == null || !Convert.TryFromBase64String(signature ?? "", sig, out int n))
			return false;
		using var rsa = RSA.Create();
		rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(key), out _);
		return rsa.VerifyData(Encoding.UTF8.GetBytes(receipt), sig.AsSpan(0, n), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
	}

	/// <summary>An exchange: price_type is the reward type paid, 1 bells or 2 gold bells (fish).</summary>
	JsonNode ExchangeItem(JsonObject u, Form f)
	{
		var row = ShopRow(f);
		if (I(row["payment_type"]) == 1)
			throw new ApiError(400, "store item, not exchangeable");
		string wallet = I(row["price_type"]) == 1 ? "bell" : I(row["price_type"]) == 2 ? "bell_gold" : throw new ApiError(400, "unknown price_type");
		int price = I(row["item_price"]);
		if (I(u["UserData"][wallet]) < price)
			throw new ApiError(400, "not enough " + wallet);
		if (!Grant(u, I(row["item_type"]), I(row["item_id"]), I(row["item_num"])))
			throw new ApiError(400, "does not fit");
		Add(u["UserData"], wallet, -price);
		return ShopAnswer(u);
	}

	// ---- Accessory and food ----

	JsonObject AccessoryInit(JsonObject u)
	{
		return new JsonObject { ["UserFoodData"] = ItemsOut(u), ["UserAccessoryIds"] = Clone(u["accessories_owned"]), ["DataAccessory"] = Clone(master["accessories"]) };
	}

	JsonNode PickAccessory(JsonObject u, Form f)
	{
		int place = f.Int("place_id");
		var put = Need(Rows(u, "accessories_put").FirstOrDefault(r => I(r["place_id"]) == place), "no accessory at place " + place);
		A(u, "accessories_put").Remove(put);
		return new JsonObject();
	}

	JsonNode PutAccessory(JsonObject u, Form f)
	{
		int acc = f.Int("accessory_id"), place = f.Int("place_id");
		if (!A(u, "accessories_owned").Any(n => I(n) == acc))
			throw new ApiError(400, "accessory not owned " + acc);
		if (!A(master, "accessory_places").Any(n => I(n) == place))
			throw new ApiError(400, "no accessory place " + place);
		foreach (var r in Rows(u, "accessories_put").Where(r => I(r["place_id"]) == place || I(r["accessory_id"]) == acc).ToList())
			A(u, "accessories_put").Remove(r);
		A(u, "accessories_put").Add(new JsonObject { ["place_id"] = place, ["accessory_id"] = acc });
		return new JsonObject();
	}

	/// <summary>Fills the bowl at placeID with itemID; uses one of the item unless it is the eternal one.</summary>
	JsonNode PutFood(JsonObject u, Form f)
	{
		int itemId = f.Int("itemID"), place = f.Int("placeID");
		var food = MasterRow("foods", "item_id", itemId);
		if (!A(master, "food_places").Any(n => I(n) == place))
			throw new ApiError(400, "no food place " + place);
		if (itemId != I(master["eternal_item_id"])) {
			if (ItemNum(u, itemId) <= 0)
				throw new ApiError(400, "no food " + itemId);
			Add(Item(u, itemId), "item_num", -1);
		}
		var bowl = Rows(u, "food_put").FirstOrDefault(r => I(r["place_id"]) == place);
		if (bowl == null)
			A(u, "food_put").Add(bowl = new JsonObject { ["place_id"] = place });
		bowl["item_id"] = itemId;
		bowl["food_amount"] = I(food["food_max_amount"]);
		return new JsonObject();
	}

	// ---- Home ----

	JsonObject HomeInit(JsonObject u)
	{
		return new JsonObject {
			["UserData"] = UserDataOut(u),
			["UserHouseCatData"] = Arr(HouseCats(u).Select(c => (JsonNode)HouseCatOut(c))),
			["selfCameraGachaNum"] = I(u["selfCameraGachaNum"]),
			["selfCameraGachaMax"] = I(u["selfCameraGachaMax"]),
			["UserPutFoodData"] = Arr(Rows(u, "food_put").Select(b => {
				int max = I(MasterRow("foods", "item_id", I(b["item_id"]))["food_max_amount"]);
				return (JsonNode)new JsonObject { ["place_id"] = I(b["place_id"]), ["item_id"] = I(b["item_id"]), ["food_amount"] = I(b["food_amount"]),
					["food_max_amount"] = max };
			})),
			["UserPutAccessoryData"] = Clone(u["accessories_put"]),
			["UserBackGroundData"] = LayoutOut(u),
			["InfoNoData"] = Clone(master["info"]),
			["UserAdvertisementData"] = Clone(u["ads"]),
			["UserDressData"] = Arr(A(u, "dresses_owned").Select(n => Clone(MasterRow("dresses", "dress_id", I(n))))),
		};
	}

	JsonNode CanHeal(JsonObject u, Form f)
	{
		var d = u["UserData"];
		if (I(d["can"]) <= 0)
			throw new ApiError(400, "no can");
		Add(d, "can", -1);
		d["nade_point"] = I(master["nade_point_max"]);
		u["np_due"] = 0L;
		Regen(u);
		return new JsonObject { ["healStatus"] = new JsonObject {
			["cat_hp"] = I(master["can_heal_value"]), ["can_num"] = I(d["can"]), ["nade_point"] = I(d["nade_point"]),
			["np_left_time"] = I(d["np_left_time"]), ["can"] = I(d["can"]) } };
	}

	JsonObject HouseCatAt(JsonObject u, Form f)
	{
		int place = f.Int("placeID"), catId = f.Int("catID");
		return Need(HouseCats(u).FirstOrDefault(c => I(c["place_id"]) == place && I(c["cat_id"]) == catId), "no cat " + catId + " at place " + place);
	}

	JsonNode NadeVoice(JsonObject u, Form f)
	{
		var c = HouseCatAt(u, f);
		return new JsonObject { ["voice_id"] = f.Int("voiceID"), ["chara_id"] = I(MasterRow("cats", "cat_id", I(c["cat_id"]))["cat_chara_id"]) };
	}

	/// <summary>Spends a nade point for love exp; a level-up unlocks the voices of the new level (marked new).</summary>
	JsonNode SuperNadenade(JsonObject u, Form f)
	{
		var c = HouseCatAt(u, f);
		var d = u["UserData"];
		Regen(u);
		int oldLv = I(c["love_lv"]), perLv = I(master["love_exp_per_lv"]), up = 0;
		if (I(d["nade_point"]) > 0) {
			if (I(d["nade_point"]) == I(master["nade_point_max"]))
				u["np_due"] = Now() + I(master["np_recover_seconds"]);
			Add(d, "nade_point", -1);
			up = I(master["nade_up_value"]);
			Add(c, "love_exp", up);
			while (I(c["love_exp"]) >= I(c["love_lv"]) * perLv) {
				Add(c, "love_exp", -I(c["love_lv"]) * perLv);
				Add(c, "love_lv", 1);
			}
			Regen(u);
		}
		int lv = I(c["love_lv"]);
		var voices = Rows(master, "voices").Where(v => I(v["release_lv"]) <= lv).Select(v => (JsonNode)new JsonObject {
			["release_type"] = I(v["release_type"]), ["new"] = I(v["release_lv"]) > oldLv, ["voice_id"] = I(v["voice_id"]), ["serif"] = (string)v["serif"] });
		return new JsonObject { ["nadeStatus"] = new JsonObject {
			["up_value"] = up, ["nade_point"] = I(d["nade_point"]), ["np_left_time"] = I(d["np_left_time"]),
			["cat_love_lv"] = lv, ["cat_love_exp_now"] = I(c["love_exp"]), ["cat_love_exp_max"] = lv * perLv,
			["lv_up"] = lv > oldLv, ["voice_release"] = Rows(master, "voices").Any(v => I(v["release_lv"]) > oldLv && I(v["release_lv"]) <= lv),
			["UserVoiceData"] = Arr(voices) } };
	}

	// ---- HomeBg ----

	JsonObject LayoutOut(JsonObject u)
	{
		var l = u["layout"].DeepClone().AsObject();
		l["bg_sprite_id"] = I(l["part_bg_1"]) * 10000 + I(l["part_bg_2"]) * 100 + I(l["part_bg_3"]);
		return l;
	}

	JsonObject HomeBgOut(JsonObject u)
	{
		return new JsonObject { ["UserBackGroundData"] = LayoutOut(u),
			["BackGroundData"] = Arr(A(u, "bg_owned").Select(n => Clone(MasterRow("bg_parts", "bg_id", I(n))))) };
	}

	/// <summary>Saves the 3-slot layout: each part must be owned, of its slot's type, and a changed slot's room open.</summary>
	JsonNode UpdateHomeLayout(JsonObject u, Form f)
	{
		var layout = u["layout"];
		var next = new int[3];
		for (int slot = 1; slot <= 3; slot++) {
			int id = next[slot - 1] = f.Int("part_bg_" + slot);
			if (id == I(layout["part_bg_" + slot]))
				continue;
			var part = MasterRow("bg_parts", "bg_id", id);
			if (!A(u, "bg_owned").Any(n => I(n) == id) || I(part["part_type"]) != slot || I(u["UserData"]["room_step"]) < slot)
				throw new ApiError(400, "part " + id + " cannot go in room " + slot);
		}
		for (int slot = 1; slot <= 3; slot++)
			layout["part_bg_" + slot] = next[slot - 1];
		return HomeBgOut(u);
	}

	// ---- CameraGacha ----

	JsonNode CameraGachaInit(JsonObject u, Form f)
	{
		var g = master["gacha"];
		var o = new JsonObject { ["UserData"] = UserDataOut(u), ["fish_num"] = I(u["UserData"]["bell_gold"]), ["sr_ticket_num"] = I(u["sr_ticket_num"]) };
		foreach (var k in new[] { "rare_gacha_one_need_fish", "rare_gacha_multi_need_fish", "sr_gacha_one_need_ticket", "rare_gacha_one_title", "rare_gacha_multi_title" })
			o[k] = Clone(g[k]);
		o["have_user_cat_num"] = A(u, "cats").Count;
		o["cat_box_num_max"] = I(u["cat_box_num_max"]);
		o["BannerData"] = Arr(Rows(master, "banners").Select(b => (JsonNode)new JsonObject { ["banner_url"] = (string)b["banner_url"],
			["destination_url"] = ((string)b["destination_url"]).StartsWith("/") ? f.Base + (string)b["destination_url"] : (string)b["destination_url"] }));
		return o;
	}

	JsonNode DoSelfCameraGasya(JsonObject u, Form f)
	{
		if (I(u["selfCameraGachaNum"]) <= 0)
			throw new ApiError(400, "no self-camera draw left today");
		var candidates = SelfCameraCandidates(f.Int("cameraColor"), f.Int("rank"));
		var m = candidates[Random.Shared.Next(candidates.Count)];
		Add(u, "selfCameraGachaNum", -1);
		MarkDrawn(u, AddCat(u, m, true));
		return new JsonObject { ["catData"] = new JsonArray(CatDataOut(m)), ["voiceData"] = new JsonObject { ["serif"] = (string)m["cat_comment"] } };
	}

	/// <summary>Draws one cat into the cat box; with the box full it waits in the gift box (received once there is room).</summary>
	JsonNode Draw(JsonObject u, string table)
	{
		var m = MasterRow("cats", "cat_id", I(PickWeighted(Rows(master["gacha"], table))["cat_id"]));
		var gifts = A(u, "gifts");
		JsonObject drawn;
		if (A(u, "cats").Count < I(u["cat_box_num_max"]))
			drawn = AddCat(u, m, false);
		else
			gifts.Add(drawn = new JsonObject {
				["user_gift_id"] = gifts.Count == 0 ? 1 : gifts.Max(g => I(g["user_gift_id"])) + 1, ["gift_type"] = 9, ["gift_id"] = I(m["cat_id"]),
				["gift_name"] = (string)m["cat_name"], ["gift_num"] = 1, ["gift_text"] = "にゃんこカメラからきたにゃ", ["cat_id"] = I(m["cat_id"]), ["accessory_id"] = 0 });
		MarkDrawn(u, drawn);
		return new JsonObject { ["catData"] = new JsonArray(CatDataOut(m)) };
	}

	JsonNode DoRareGasya(JsonObject u, Form f)
	{
		int cost = I(master["gacha"]["rare_gacha_one_need_fish"]);
		if (I(u["UserData"]["bell_gold"]) < cost)
			throw new ApiError(400, "not enough fish");
		Add(u["UserData"], "bell_gold", -cost);
		return Draw(u, "rare_table");
	}

	JsonNode DoSRTicketGasya(JsonObject u, Form f)
	{
		int cost = I(master["gacha"]["sr_gacha_one_need_ticket"]);
		if (I(u["sr_ticket_num"]) < cost)
			throw new ApiError(400, "not enough SR tickets");
		Add(u, "sr_ticket_num", -cost);
		return Draw(u, "sr_table");
	}

	/// <summary>The line-up: freeTime = what a self-camera draw of this colour and rank can give; else the SR or the fish table.</summary>
	JsonNode GetCatList(JsonObject u, Form f)
	{
		bool onlySR = f.Int("onlySR") != 0, freeTime = f.Int("freeTime") != 0;
		var cats = freeTime ? SelfCameraCandidates(f.Int("cameraColor"), f.Int("rank"))
			: Rows(master["gacha"], onlySR ? "sr_table" : "rare_table").Select(r => MasterRow("cats", "cat_id", I(r["cat_id"]))).ToList();
		return new JsonObject { ["catList"] = Arr(cats.OrderBy(c => I(c["cat_id"])).Select(c => (JsonNode)new JsonObject {
			["cat_id"] = I(c["cat_id"]), ["rarity"] = I(c["cat_rarity"]), ["name"] = (string)c["cat_name"] })) };
	}

	// ---- Gift ----

	bool Receive(JsonObject u, JsonObject gift)
	{
		if (!Grant(u, I(gift["gift_type"]), I(gift["gift_id"]), I(gift["gift_num"])))
			return false;
		if (gift["cat_name"] != null)
			A(u, "cats").Last()["cat_name"] = (string)gift["cat_name"];
		A(u, "gifts").Remove(gift);
		return true;
	}

	JsonNode ReceiveGift(JsonObject u, Form f)
	{
		int id = f.Int("userGiftID");
		var gift = Need(Rows(u, "gifts").FirstOrDefault(g => I(g["user_gift_id"]) == id), "no gift " + id);
		return JsonValue.Create(Receive(u, gift));
	}

	JsonNode ReceiveManyGifts(JsonObject u, Form f)
	{
		var complete = new JsonArray();
		bool success = true;
		foreach (var gift in Rows(u, "gifts").ToList()) {
			if (Receive(u, gift))
				complete.Add(gift);
			else
				success = false;
		}
		return new JsonObject { ["success"] = success, ["allGifts"] = Clone(u["gifts"]), ["completeGifts"] = complete };
	}

	// ---- Advertisement ----

	JsonNode ReceiveReward(JsonObject u, Form f)
	{
		int adsId = f.Int("ads_id");
		var ads = Need(Rows(u, "ads").FirstOrDefault(a => I(a["ads_id"]) == adsId), "no ads " + adsId);
		int type = I(ads["reward_type"]), id = I(ads["reward_id"]), num = Math.Max(1, I(ads["reward_num"]));
		bool left = I(ads["reward_count"]) < I(ads["max_count"]);
		bool ok = left && Grant(u, type, id, num);
		if (ok)
			Add(ads, "reward_count", 1);
		string message = ok ? RewardName(type, id) + "を" + num + "個もらったにゃ！\nたいせつにつかってにゃ"
			: left ? "所持数がいっぱいで、" + RewardName(type, id) + "が受け取れなかったにゃ！" : "きょうはもう\nうけとれないにゃ！";
		return new JsonObject { ["success"] = ok ? 1 : 0, ["message"] = message,
			["UserAdvertisementData"] = Clone(u["ads"]), ["UserData"] = UserDataOut(u) };
	}

	// ---- CameraLot ----

	/// <summary>Names the cat of this master id that the last draw gave, if the name passes the rules; a cat waiting in the gift box
	/// takes the name when it is received.</summary>
	JsonNode SendUserCatName(JsonObject u, Form f)
	{
		int catId = f.Int("catId");
		string name = f.Str("userCatName");
		var cat = Rows(u, "cats").Concat(Rows(u, "gifts")).FirstOrDefault(r => r["drawn"] != null && I(r["cat_id"]) == catId);
		bool ok = cat != null && (bool)Validate(name)["success"];
		if (ok)
			cat["cat_name"] = name;
		return new JsonObject { ["success"] = ok };
	}

	// ---- DressUp ----

	/// <summary>Puts an owned dress on the house cat of this master id; it wears it from then on.</summary>
	JsonNode DressUpInit(JsonObject u, Form f)
	{
		int catId = f.Int("catID"), dressId = f.Int("dressID");
		var cat = Need(HouseCats(u).FirstOrDefault(c => I(c["cat_id"]) == catId), "no house cat " + catId);
		if (!A(u, "dresses_owned").Any(n => I(n) == dressId))
			throw new ApiError(400, "dress not owned " + dressId);
		cat["dress_id"] = dressId;
		return new JsonObject();
	}
}

// Stand-in for the Noah ad SDK (namespace NoahUnity): shows no ads; reports each call and answers the handler's callbacks (OnConnect, OnCommit, OnGUID, OnBannerView, OnOffer) with a success result.
using System.Collections.Generic;
using UnityEngine;

namespace NoahUnity
{
	// The callbacks this stand-in sends to the handler object, each with a JSON argument.
	public interface NoahHandlerInterface {
		void OnCommit(string arg);
		void OnConnect(string arg);
		void OnGUID(string arg);
		void OnBannerView(string arg);
		void OnOffer(string arg);
		void NoahOfferViewControllerDidDisappear(string arg);
	}

	public class Noah {
		public enum ResultState { SUCCESS, NETWORK_ERROR, PUBLISHER_ERROR, DUPLICATE, NO_AD, OVERLAP, POINT_LACK, PARAM_ERROR, OTHER_ERROR }
		public enum BannerSize { BANNER }
		public enum BannerEffect { FADE }
		public enum Orientation { PORTRAIT }

		static Noah instance;
		bool connected;

		public static Noah Instance { get { if (instance == null) instance = new Noah(); return instance; } }

		public static ResultState ConvertResultState(int result) {
			return System.Enum.IsDefined(typeof(ResultState), result) ? (ResultState)result : ResultState.OTHER_ERROR;
		}

		// The handler is the live component that implements NoahHandlerInterface, as the native side finds it.
		static NoahHandlerInterface Handler() {
			return Object.FindObjectOfType(typeof(NoahHandlerInterface)) as NoahHandlerInterface;
		}

		static string Success(string extra = "") {
			return "{\"result\":" + (int)ResultState.SUCCESS + extra + "}";
		}

		static void Report(string what) { EngineHost.Report("noah", what); }

		public void SetDebugMode(bool flag) { Report("debug " + flag); }

		public void Connect(string consumerKey, string secretKey, string actionId) {
			Report("connect " + actionId);
			connected = true;
			NoahHandlerInterface h = Handler();
			if (h != null) h.OnConnect(Success());
		}

		public void SetGUID(string guid) {
			Report("guid " + guid);
			NoahHandlerInterface h = Handler();
			if (h != null) h.OnGUID(Success());
		}

		public void Commit(string actionId) {
			Report("commit " + actionId);
			NoahHandlerInterface h = Handler();
			if (h != null) h.OnCommit(Success(",\"action_id\":" + System.Text.Json.JsonSerializer.Serialize(actionId)));
		}

		public bool GetOfferFlag() { return connected; }

		public void Offer(string guid, Orientation orientation) {
			Report("offer " + guid + " " + orientation);
			NoahHandlerInterface h = Handler();
			if (h == null) return;
			h.OnOffer(Success());
			h.NoahOfferViewControllerDidDisappear("");
		}

		// A standard 320x50 banner scaled to the screen width.
		public Vector2 GetBannerSize(BannerSize size) { return new Vector2(Screen.width, Screen.width * 50f / 320f); }

		public void SetBannerEffect(BannerEffect effect) { Report("banner effect " + effect); }

		public void ShowBannerView(BannerSize size, float x, float y) {
			Report("banner " + size + " at " + x + "," + y);
			NoahHandlerInterface h = Handler();
			if (h != null) h.OnBannerView(Success());
		}

		public void CloseBanner() { Report("close banner"); }
		public void Suspend() { Report("suspend"); }
		public void Resume() { Report("resume"); }
		public void Close() { Report("close"); connected = false; }
	}
}

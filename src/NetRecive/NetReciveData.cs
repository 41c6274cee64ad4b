/*
 * Base for parsed server replies. OnJsonData keeps the whole JSON object after the base class has
 * processed it. The success, errorCode and token properties read fixed top-level keys, named after
 * eDefaultType members, through the base class's typed getters.
 */
using UnityEngine;

namespace NetRecive
{
	public class NetReciveData : HTTP_Data
	{
		public enum eDefaultType
		{
			/// <summary>
			/// Member names become JSON keys via ToString, so renaming a member changes the key it
			/// reads.
			/// </summary>
			success,
			errorCode,
			token,
		};

		private bool needPrintReceiveData = true;

		// Flags a reply or its query may set; nothing in this layer reads them.
		public bool IsTop = true;
		public bool IsReloadSkipping = true;

		public NetReciveData()
		{
			
		}
		
		public override bool OnJsonData(JSONObject jsonData)
		{
			base.OnJsonData(jsonData);
			// Stored after the base call; printing checks it for null.
			this.jsonData = jsonData;
			return true;
		}

		protected bool _isExist(JSONObject o, string n)
		{
			// Only tests whether the key is present, not its value.
			var ret = o.Get(n);
			if (ret == null) {	return false; }
			return true;
		}

		public bool isSuccess
		{
			get{ return (_getBoolData(eDefaultType.success.ToString())); }
		}

		public string errorCode
		{
			get{ return (_getStringData(eDefaultType.errorCode.ToString())); }
		}

		public long token
		{
			get{ return (_getLongData(eDefaultType.token.ToString())); }
		}


		public void _PrintReciveData()
		{
			// Prints only after a reply has been stored and while the debug-log flag is on.
			if(jsonData != null && Glocalization.instance.spec.isDebugLog)
				Debug.Log("[ReciveData][" + ToString() + "] : " + jsonData.ToString());
		}

		public bool needPrint
		{
			get{ return needPrintReceiveData; }
			set{ needPrintReceiveData = value; }
		}

		public void PrintReciveData()
		{
			_PrintReciveData();
		}


	}
}

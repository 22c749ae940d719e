// Stand-in for the engine's legacy networking, plain and with one peer: InitializeServer and
// Connect set the peer type and send their messages, and a stand-in call has the client leave;
// an RPC to All, AllBuffered (or Server while serving) runs the [RPC] method on that object at
// once, and Others reaches no one; views are this peer's own unless a run marks one another's.
// Leaves out: sockets, other peers, NAT, the master server, state interpolation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -1 }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public struct NetworkViewID
	{
		internal int id;
		public override string ToString() { return "ViewID " + id; }
	}

	public struct NetworkMessageInfo { }
	public struct NetworkPlayer { }

	public sealed class BitStream
	{
		// Stand-in only: the values written, in order; a reading stream takes them back.
		public readonly List<object> values = new List<object>();
		int next;
		public bool isWriting { get; private set; }
		public BitStream(bool writing) { isWriting = writing; }
		public BitStream(IEnumerable<object> toRead) { values.AddRange(toRead); }
		public void Serialize(ref bool value) { value = (bool)Pass(value); }
		public void Serialize(ref Vector3 value) { value = (Vector3)Pass(value); }
		object Pass(object value)
		{
			if (isWriting) { values.Add(value); return value; }
			return next < values.Count ? values[next++] : value;
		}
	}

	public sealed class NetworkView : Behaviour
	{
		internal NetworkViewID id;
		public NetworkViewID viewID { get { return id; } set { id = value; } }
		// The setter is stand-in only: a run marks a view as another peer's.
		public bool isMine { get; set; } = true;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered) return;
			if (mode == RPCMode.Server && !Network.isServer) return;
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || !m.IsDefined(typeof(RPC), false)) continue;
						found = true;
						if (!Fits(m, args)) { Host.LogError("RPC " + name + " of " + mb.GetType().Name + ": the arguments don't fit its parameters"); continue; }
						Host.Invoke(mb, m, args);
					}
			}
			if (!found) Host.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + go.name + "'");
		}

		static bool Fits(MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
				if (args[i] == null || !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
			return true;
		}
	}

	public static class Network
	{
		static int nextViewId;
		public static NetworkPeerType peerType { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		// Stand-in only: where the last Connect went.
		public static string connectedAddress { get; private set; }

		internal static void Reset() { peerType = NetworkPeerType.Disconnected; nextViewId = 0; connectedAddress = null; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			peerType = NetworkPeerType.Server;
			SendAll("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			peerType = NetworkPeerType.Client;
			connectedAddress = IP + ":" + remotePort;
			SendAll("OnConnectedToServer");
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			bool wasClient = isClient;
			bool wasServer = isServer;
			peerType = NetworkPeerType.Disconnected;
			if (wasClient || wasServer) SendAll("OnDisconnectedFromServer");
		}

		// Stand-in only: the client leaves; the server gets OnPlayerDisconnected.
		public static void LoseClient()
		{
			if (isServer) SendAll("OnPlayerDisconnected", new NetworkPlayer());
		}

		static void SendAll(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in Host.Scripts()) Host.Call(mb, message, arg, arg != null);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Object made = Host.Instantiate(prefab, position, rotation);
			GameObject go = made is Component ? ((Component)made).gameObject : made as GameObject;
			if (go != null)
				foreach (NetworkView v in go.GetComponentsInChildren(typeof(NetworkView))) v.id = new NetworkViewID { id = ++nextViewId };
			return made;
		}

		public static void Destroy(GameObject gameObject) { Object.Destroy(gameObject); }
		public static void RemoveRPCs(NetworkViewID viewID) { }

		/// While connected, each view's scripts write their state through OnSerializeNetworkView.
		internal static void Step()
		{
			if (peerType == NetworkPeerType.Disconnected) return;
			foreach (NetworkView view in Host.All<NetworkView>())
			{
				if (!view.enabled) continue;
				BitStream stream = new BitStream(true);
				foreach (Component c in view.gameObject.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					MethodInfo m = mb.GetType().GetMethod("OnSerializeNetworkView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (m != null) Host.Invoke(mb, m, new object[] { stream, new NetworkMessageInfo() });
				}
			}
		}
	}
}

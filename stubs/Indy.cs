// Stands in for Indy (Internet Direct) TCP server/client used by the multiplayer code (u_server, thread_ecoute),
// rewritten over System.Net.Sockets: text lines end with "\r\n" when written, UTF-8 both ways.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IdIOHandler {
	public class TIdIOHandler {
		static readonly Encoding E = new UTF8Encoding(false);
		readonly Socket s;
		readonly NetworkStream n;
		readonly StreamReader r;
		internal bool up = true;
		internal TIdIOHandler(Socket s) { this.s = s; n = new NetworkStream(s); r = new StreamReader(n, E, false); }
		public string ReadLn() {
			string l = r.ReadLine();
			if (l == null) { Close(); throw new IdExceptionCore.EIdConnClosedGracefully(); }
			return l;
		}
		public void WriteLn(string l) { byte[] b = E.GetBytes(l + "\r\n"); lock (this) n.Write(b, 0, b.Length); }
		internal void Close() {
			up = false;
			try { s.Shutdown(SocketShutdown.Both); } catch { }
			s.Close();
		}
	}
}

namespace IdTCPConnection {
	public class TIdTCPConnection {
		public IdIOHandler.TIdIOHandler IOHandler;
		public bool Connected() { return IOHandler.up; }
		public void Disconnect() { IOHandler.Close(); }
	}
}

namespace IdTCPClient {
	public class TIdTCPClient : IdTCPConnection.TIdTCPConnection {
		public string Host;
		public int Port;
		public TIdTCPClient(System.ComponentModel.Component owner) { }
		public void Connect() { IOHandler = new IdIOHandler.TIdIOHandler(new TcpClient(Host, Port).Client); }
	}
}

namespace IdContext {
	public class TIdContext {
		public IdTCPConnection.TIdTCPConnection Connection = new IdTCPConnection.TIdTCPConnection();
		public object Data;
	}
}

namespace IdCustomTCPServer {
	public delegate void TIdServerThreadEvent(IdContext.TIdContext AContext);

	public class TIdThreadList {
		readonly Borland.Vcl.TList l = new Borland.Vcl.TList();
		public Borland.Vcl.TList LockList() { Monitor.Enter(l); return l; }
		public void UnlockList() { Monitor.Exit(l); }
	}
}

namespace IdTCPServer {
	using IdContext;
	using IdCustomTCPServer;

	public class TIdTCPServer {
		public int DefaultPort;
		public TIdServerThreadEvent OnConnect, OnExecute, OnDisconnect;
		public readonly TIdThreadList Contexts = new TIdThreadList();
		TcpListener listener;
		public TIdTCPServer(System.ComponentModel.Component owner) { }

		public bool Active {
			get { return listener != null; }
			// Unlike Indy, which does nothing when Active is set to the value it already has, this
			// stub opens a second listener when true is set twice. It throws a
			// NullReferenceException when false is set on a stopped server.
			set {
				if (value) {
					listener = new TcpListener(IPAddress.Any, DefaultPort);
					listener.Start();
					Go(Accept, listener);
				} else {
					listener.Stop();
					listener = null;
					Borland.Vcl.TList l = Contexts.LockList();
					try { for (int i = 0; i < l.Count; i++) ((TIdContext)l.get_Items(i)).Connection.Disconnect(); }
					finally { Contexts.UnlockList(); }
				}
			}
		}

		static void Go(ParameterizedThreadStart f, object o) { new Thread(f) { IsBackground = true }.Start(o); }

		void Accept(object o) {
			try {
				for (;;) {
					TIdContext c = new TIdContext();
					c.Connection.IOHandler = new IdIOHandler.TIdIOHandler(((TcpListener)o).AcceptSocket());
					Contexts.LockList().Add(c);
					Contexts.UnlockList();
					Go(Run, c);
				}
			} catch { }
		}

		// Unlike Indy, the context leaves Contexts before OnDisconnect, so broadcasts made there skip the dead client.
		void Run(object o) {
			TIdContext c = (TIdContext)o;
			try {
				if (OnConnect != null) OnConnect(c);
				while (c.Connection.Connected()) OnExecute(c);
			} catch { }
			Contexts.LockList().Remove(c);
			Contexts.UnlockList();
			c.Connection.Disconnect();
			try { if (OnDisconnect != null) OnDisconnect(c); } catch { }
		}
	}
}

namespace IdExceptionCore {
	public class EIdConnClosedGracefully : System.IO.IOException {
		public EIdConnClosedGracefully() : base("Connection Closed Gracefully.") { }
	}
}

namespace IdComponent { internal class TIdComponent { } }
namespace IdException { internal class EIdException { } }
namespace IdGlobal { internal class TIdGlobal { } }
namespace IdGlobalCore { internal class TIdGlobalCore { } }
namespace IdStackWindows { internal class TIdStackWindows { } }
namespace IdStackBSDBase { internal class TIdStackBSD { } }
namespace IdIOHandlerSocket { internal class TIdIOHandlerSocket { } }

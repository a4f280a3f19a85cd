using System;
using System.Net;
using System.Net.Sockets;

namespace FtpServer.Net.Ftp {
  public class FtpDataConnection: IDisposable {
    private TcpListener passiveListener;
  	private IPEndPoint portEndPoint;
  	private TcpClient data;

  	public TcpClient Data {
  		get { return data; }
  	}

  	public void InitializeActive(IPEndPoint endPoint) {
  		Reset();
  		portEndPoint = endPoint;
  	}

  	/// <summary>
  	/// Port 0 lets the system choose a free port; the returned endpoint carries the chosen port.
  	/// </summary>
  	public IPEndPoint InitializePassive(IPAddress address) {
  		Reset();
  		passiveListener = new TcpListener(address, 0);
  		passiveListener.Start();

  		return passiveListener.LocalEndpoint as IPEndPoint;
  	}

  	/// <summary>
  	/// Clears any previous active or passive setup, so only one data channel mode is set at a time.
  	/// </summary>
  	private void Reset() {
  		portEndPoint = null;
  		if (passiveListener != null) {
  			passiveListener.Stop();
  			passiveListener = null;
  		}
  		if (data != null) {
  			data.Close();
  			data = null;
  		}
  	}
  	
  	protected virtual void Dispose(bool disposing) {}

  	public void Dispose() {
  		Dispose(false);
  	}
	}
}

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
  	/// Opens Data: accepts the client on the passive port, or connects to the PORT end point.
  	/// False when neither is set up or the connection fails.
  	/// </summary>
  	public bool Open() {
  		try {
  			if (passiveListener != null)
  				data = passiveListener.AcceptTcpClient();
  			else if (portEndPoint != null) {
  				data = new TcpClient(portEndPoint.AddressFamily);
  				data.Connect(portEndPoint);
  			}
  		} catch (SocketException) {
  			data = null;
  		}
  		return data != null;
  	}

  	/// <summary>
  	/// Closes Data after a transfer, and the setup with it; ABOR may call it while the transfer
  	/// runs.
  	/// </summary>
  	public void Close() {
  		lock (this)
  			Reset();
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
  	
  	protected virtual void Dispose(bool disposing) {
  		Close();
  	}

  	public void Dispose() {
  		Dispose(false);
  	}
	}
}

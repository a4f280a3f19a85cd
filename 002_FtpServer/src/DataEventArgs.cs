using System;

namespace FtpServer {
  /// <summary>
  /// Provides data for events.
  /// </summary>
  /// <typeparam name="T">Data type.</typeparam>
  public class DataEventArgs<T>: EventArgs {
    /// <summary>
    /// Set once by the constructor, so every handler of one event sees the same value.
    /// </summary>
    private T data;

    /// <summary>
    /// Gets a data of type T.
    /// </summary>
    public T Data {
      get { return this.data; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataEventArgs{T}"/> class.
    /// </summary>
    /// <param name="data">Associated data type T.</param>
    public DataEventArgs(T data) {
      this.data = data;
    }
  }
}

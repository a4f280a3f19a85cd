using System.ComponentModel;

namespace FtpServer {
  /// <summary>
  /// Provides data for event handlers that support cancellation of the event.
  /// </summary>
  /// <typeparam name="T">Data type.</typeparam>
  public class DataCancelEventArgs<T>: CancelEventArgs {
    /// <summary>
    /// Set once by the constructor; handlers can change Cancel but not the data they are deciding
    /// on.
    /// </summary>
    private T data;

    /// <summary>
    /// Gets a data of type T.
    /// </summary>
    public T Data {
      get { return this.data; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataCancelEventArgs{T}"/> class.
    /// </summary>
    /// <param name="data">Associated data type T.</param>
    public DataCancelEventArgs(T data) {
      this.data = data;
    }
  }
}

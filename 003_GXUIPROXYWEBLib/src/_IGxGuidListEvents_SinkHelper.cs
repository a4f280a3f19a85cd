using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace GXUIPROXYWEBLib
{
    #region COM Interop

    // The _IGxGuidListEvents SinkHelper class which defines and implements the behavior of a
    // connection point. This class must be a COM visible class and must implement
    // the _IGxGuidListEvents interface.
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IGxGuidListEvents_SinkHelper : _IGxGuidListEvents
    {
        // The cookie value
        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so only code in this assembly creates this sink. The cookie
        /// in m_dwCookie identifies its connection to the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal _IGxGuidListEvents_SinkHelper() { }
    }
    #endregion
}

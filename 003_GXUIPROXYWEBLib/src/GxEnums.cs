/*
 * Declares the integer codes that cross a COM interop boundary: video usage kinds, camera
 * resolution codes and SDK result codes. The file holds no state and no methods. Each enum only
 * fixes numeric values, so both sides of the boundary must agree on them exactly. Three enums
 * carry a GuidAttribute giving them a fixed COM identity, and the result codes appear twice with
 * identical values, once with a GUID and once without.
 */
namespace GXUIPROXYWEBLib
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    
    
    /// <summary>
    /// The GUID gives this enum its identity in COM type information, so it must stay fixed while
    /// callers depend on it.
    /// </summary>
    [GuidAttribute("AA99DCFE-0AF1-4AB3-A889-F9B423D4430B")]
    public enum eGxVideoUsage
    {
        
        GX_VIDEOUSAGE_LIVE = 0,
        
        GX_VIDEOUSAGE_ARCHIVING = 1,
        
        GX_VIDEOUSAGE_REMOTE = 2,
        
        GX_VIDEOUSAGE_LOWRES = 3,
        
        GX_VIDEOUSAGE_HIGHRES = 4,
        
        /// <summary>
        /// LAST is 5, one past HIGHRES at 4, so a value v is one of the ordinary usages 0 to 4
        /// exactly when v is less than LAST.
        /// </summary>
        GX_VIDEOUSAGE_LAST = 5,
        
        /// <summary>
        /// 254 and 255 sit at the top of the byte range, well apart from the ordinary usages, so
        /// values added below LAST will not collide with them.
        /// </summary>
        GX_VIDEOUSAGE_AUTOMATIC = 254,
        
        GX_VIDEOUSAGE_UNDEFINED = 255,
    }
    
    [GuidAttribute("41F76C6E-7A12-4769-B708-24D5D9B0172C")]
    public enum eGxVivotekResolution
    {
        
        /// <summary>
        /// NONE is 0, which is the default of an uninitialized field of this type, while the real
        /// codes run consecutively from 800 to 809.
        /// </summary>
        GX_VIVOTEKRESOLUTION_NONE = 0,
        
        GX_VIVOTEKRESOLUTION_704x576 = 800,
        
        GX_VIVOTEKRESOLUTION_704x480 = 801,
        
        GX_VIVOTEKRESOLUTION_352x288x2 = 802,
        
        GX_VIVOTEKRESOLUTION_352x288 = 803,
        
        GX_VIVOTEKRESOLUTION_352x240x2 = 804,
        
        GX_VIVOTEKRESOLUTION_352x240 = 805,
        
        GX_VIVOTEKRESOLUTION_176x144x2 = 806,
        
        GX_VIVOTEKRESOLUTION_176x144 = 807,
        
        GX_VIVOTEKRESOLUTION_176x120x2 = 808,
        
        GX_VIVOTEKRESOLUTION_176x120 = 809,
    }
    
    /// <summary>
    /// Every code except success is negative.
    /// </summary>
    [GuidAttribute("4047001D-2A43-480B-8A6A-D08928CA25D6")]
    public enum eSDKErrorCode
    {
        
        SDK_ERROR_SUCCESS = 0,
        
        SCRIPT_INVALID_ARGUMENT_TYPE = -2147024809,
        
        SDK_ERROR = -2147221484,
        
        /// <summary>
        /// FATAL_ERROR through FATAL_ERROR_LAST span 100 values, from -2147221384 up to -2147221285
        /// inclusive, and SDK_ERROR lies exactly 100 below FATAL_ERROR.
        /// </summary>
        FATAL_ERROR = -2147221384,
        
        FATAL_ERROR_LAST = -2147221285,
        
        /// <summary>
        /// The script range starts right after FATAL_ERROR_LAST and spans 200 values, from
        /// -2147221284 up to -2147221085 inclusive.
        /// </summary>
        SCRIPT_ERROR = -2147221284,
        
        SCRIPT_ERROR_LAST = -2147221085,
        
        /// <summary>
        /// From here each code rises by one, starting just after SCRIPT_ERROR_LAST, so a new code
        /// placed after -2147221062 stays distinct from the rest.
        /// </summary>
        OMNISTATUS_ERROR = -2147221084,
        
        SDK_INVALID_ENTITY = -2147221083,
        
        SDK_REQUEST_UNSUPPORTED = -2147221082,
        
        SDK_NETWORK_ERROR = -2147221081,
        
        SDK_SERVER_NOT_FOUND = -2147221080,
        
        SDK_SERVER_NOT_RUNNING = -2147221079,
        
        SDK_SERVER_NOT_SAME_VERSION = -2147221078,
        
        SDK_SERVER_INVALID_LICENSE = -2147221077,
        
        SDK_SERVER_LICENSE_OVERLOAD = -2147221076,
        
        SDK_LOGIN_BAD_USERNAME_PASSWORD = -2147221075,
        
        SDK_LOGIN_ACCESS_DENIED = -2147221074,
        
        SDK_GENERAL_ERROR = -2147221073,
        
        SDK_FEDERATION_LOGIN_FAILED = -2147221072,
        
        SDK_LOGIN_ACCESSDENIED_NOCOVERAGE = -2147221071,
        
        SDK_TOO_MANY_QUERIES = -2147221070,
        
        SDK_ACTIVEDIRECTORY_BAD_CREDENTIAL = -2147221069,
        
        SDK_ACTIVEDIRECTORY_UNAVAILABLE = -2147221068,
        
        SDK_SERVER_LICENSE_EXPIRING = -2147221067,
        
        SDK_LOGIN_ACCESSDENIED_USER_INACTIVE = -2147221066,
        
        SDK_LOGIN_ACCESSDENIED_NEED_SUPERVISION = -2147221065,
        
        SDK_LOGIN_PASSWORD_EXPIRING = -2147221064,
        
        SDK_LOGIN_ACCESSDENIED_PASSWORD_EXPIRED = -2147221063,
        
        SDK_USER_PASSWORD_CANNOT_BE_REUSED = -2147221062,
    }
    
    /// <summary>
    /// It has the same names and values as eSDKErrorCode but no GUID, so a cast by value between
    /// the two keeps each code's meaning, provided every edit is made to both.
    /// </summary>
    public enum etagSDKErrorCode
    {
        
        SDK_ERROR_SUCCESS = 0,
        
        SCRIPT_INVALID_ARGUMENT_TYPE = -2147024809,
        
        SDK_ERROR = -2147221484,
        
        FATAL_ERROR = -2147221384,
        
        FATAL_ERROR_LAST = -2147221285,
        
        SCRIPT_ERROR = -2147221284,
        
        SCRIPT_ERROR_LAST = -2147221085,
        
        OMNISTATUS_ERROR = -2147221084,
        
        SDK_INVALID_ENTITY = -2147221083,
        
        SDK_REQUEST_UNSUPPORTED = -2147221082,
        
        SDK_NETWORK_ERROR = -2147221081,
        
        SDK_SERVER_NOT_FOUND = -2147221080,
        
        SDK_SERVER_NOT_RUNNING = -2147221079,
        
        SDK_SERVER_NOT_SAME_VERSION = -2147221078,
        
        SDK_SERVER_INVALID_LICENSE = -2147221077,
        
        SDK_SERVER_LICENSE_OVERLOAD = -2147221076,
        
        SDK_LOGIN_BAD_USERNAME_PASSWORD = -2147221075,
        
        SDK_LOGIN_ACCESS_DENIED = -2147221074,
        
        SDK_GENERAL_ERROR = -2147221073,
        
        SDK_FEDERATION_LOGIN_FAILED = -2147221072,
        
        SDK_LOGIN_ACCESSDENIED_NOCOVERAGE = -2147221071,
        
        SDK_TOO_MANY_QUERIES = -2147221070,
        
        SDK_ACTIVEDIRECTORY_BAD_CREDENTIAL = -2147221069,
        
        SDK_ACTIVEDIRECTORY_UNAVAILABLE = -2147221068,
        
        SDK_SERVER_LICENSE_EXPIRING = -2147221067,
        
        SDK_LOGIN_ACCESSDENIED_USER_INACTIVE = -2147221066,
        
        SDK_LOGIN_ACCESSDENIED_NEED_SUPERVISION = -2147221065,
        
        SDK_LOGIN_PASSWORD_EXPIRING = -2147221064,
        
        SDK_LOGIN_ACCESSDENIED_PASSWORD_EXPIRED = -2147221063,
        
        SDK_USER_PASSWORD_CANNOT_BE_REUSED = -2147221062,
    }
}

// Stand-in for the Chilkat library's licence check (Chilkat.Global), which is not available here.
// A licence check: no unlock code is known, so every call refuses.
namespace Chilkat;

public class Global
{
    /// <summary>
    /// Tries to unlock the library with the given code. The stand-in holds no licence and always
    /// refuses.
    /// </summary>
    public bool UnlockBundle(string unlockCode)
    {
        return false;
    }
}

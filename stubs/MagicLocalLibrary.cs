// Stand-in for the MagicLocalLibrary namespace: WindowManager.cs, ConvIronPython.cs and
// ConvWxRuby.cs import it and use nothing from it, so it is only declared.
namespace MagicLocalLibrary
{
}

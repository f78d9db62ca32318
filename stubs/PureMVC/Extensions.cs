// Stand-in for PureMVC's PureMVC.Extensions namespace, which some files import but take nothing from.
namespace PureMVC.Extensions
{
    internal static class NamespaceMarker { }
}

// Stand-in for the DG.Tweening plug-in: the scripts import it and call nothing.
namespace DG.Tweening {
}

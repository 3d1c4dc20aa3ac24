// Stand-in for the drag-and-drop library's drop description; only the type is used.
namespace LightingStudio.WPF.DragDrop
{
    public interface IDropInfo
    {
    }
}

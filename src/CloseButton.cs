/*
 * Exposes a GuiSettings hook whose body does nothing.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour 
{
    public void ApplyGuiSettings(GuiSettings guiSettings)
    {
    }
}

/// <summary>
/// Opens and closes UniForms; a form closes through HideForm.
/// </summary>
public class UniFormManager
{
    // Methods
    public static void HideForm(UniForm form)
    {
        form.TransitionOut();
    }
}

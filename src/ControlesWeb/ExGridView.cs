/*
 * An Anthem GridView under its own name, with no members of its own.
 */
namespace ControlesWeb
{
    public class ExGridView : Anthem.GridView
    {
    }
}

/*
 * Declares FormInstance, an internal class with no members.
 */
namespace EvraRen
{
    class FormInstance
    {

    }
}

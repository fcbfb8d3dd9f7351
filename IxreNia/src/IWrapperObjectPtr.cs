// The missing interface that cvdObject, the base of the COM wrappers, declares; nothing in the code calls a member of it.
namespace IxreNia
{
    public interface IWrapperObjectPtr
    {
    }
}

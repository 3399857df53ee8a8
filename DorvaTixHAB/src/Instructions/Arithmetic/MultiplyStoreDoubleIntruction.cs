/*
 * Declares a class in the arithmetic instructions namespace with no members.
 */
namespace DorvaTix.HAB.Instructions.Arithmetic
{
    class MultiplyStoreDoubleIntruction
    {
    }
}

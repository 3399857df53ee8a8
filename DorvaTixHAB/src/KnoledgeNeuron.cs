/*
 * Declares a Neuron subclass that adds no members of its own.
 */
namespace DorvaTix.HAB
{
    public class KnoledgeNeuron : Neuron
    {
    }
}

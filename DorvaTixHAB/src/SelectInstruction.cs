/*
 * Filters values through a condition. For each argument after the second, it stores the value in
 * the variable given first, evaluates the result expression given second, and adds the value to
 * the list on top of the processor's argument stack when the evaluation passes. Fewer than two
 * arguments, or the wrong type in either of the first two slots, is logged and adds nothing.
 */
using System;
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    /// <summary>
    /// Assigns each argument after the first two to the variable (first argument) and returns those values for which
    /// the result expression (second argument) only produces true.
    /// </summary>
    [NeuronID(280)]
    public class SelectInstruction : MultiResultInstruction
    {
        public override ulong TypeOfNeuronID
        {
            get { return 280; }
        }

        public override void GetValues(Processor processor, IList<Neuron> list)
        {
            // Results are appended to the list already on top of the argument stack, not to a new
            // one.
            List<Neuron> result = processor.Mem.ArgumentStack.Peek();

            if (list != null && list.Count >= 2)       //ignore unexpected input
            {
                Variable toSet = list[0] as Variable;
                ResultExpression expression = list[1] as ResultExpression;

                if (toSet != null)
                {
                    if (expression != null)
                    {
                        for (int i = 2; i < list.Count; i++)
                        {
                            Neuron val = list[i];
                            toSet.StoreValue(val,processor);

                            // A value passes only if every neuron yielded has ID 60, and an empty
                            // sequence leaves this false. For example, with values a, b and c
                            // where only c yields all-60 results, only c is added.
                            Boolean conditionOK=false;

                            try
                            {
                                foreach (Neuron n in Neuron.SolveResultExpNoStackChange(expression, processor))
                                {

                                    if (n.ID != 60)
                                    {
                                        conditionOK = false;
                                        break;
                                    }
                                    else conditionOK = true;
                                }
                            }
                            finally
                            {
                                // Pops one argument-stack entry per value, even when solving
                                // throws.
                                processor.Mem.ArgumentStack.Pop();
                            }

                            if (conditionOK) result.Add(val);
                         }
                    }
                    else DorvaTix.LogService.Log.LogError("SelectInstruction.InternalGetValue", "Invalid second argument, ResultExpression expected.");
                }
                else DorvaTix.LogService.Log.LogError("SelectInstruction.InternalGetValue", "Invalid first argument, Variable expected.");
            }
            else DorvaTix.LogService.Log.LogError("SelectInstruction.InternalGetValue", "Invalid nr of arguments specified");
        }

        public override int ArgCount
        {
            get { return -1;}
        }
    }
}

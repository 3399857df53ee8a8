/*
 * Tests the Select instruction and the object pools. Select is given a variable, an expression and
 * values, and writes the values that pass into the list on top of the processor's argument stack.
 * It logs errors through the static Log.Service, which each test sets to its own RecordingLog. The
 * pool tests check that released lists, dictionaries and call frames come back empty and from the
 * right pool, and when the neuron list pool counts as full.
 */
using System.Collections.Generic;
using DorvaTix.HAB;
using DorvaTix.LogService;
using Xunit;

namespace DorvaTix.Tests
{
    public class HABTests
    {
        [Fact]
        public void SelectKeepsTheValuesForWhichTheExpressionGivesTrue()
        {
            var log = new RecordingLog();
            // Log.Service is static, so every test that logs sets its own recorder before acting.
            Log.Service = log;
            var processor = new Processor();
            var caller = new List<Neuron>();
            // Select writes its result into whatever list is on top of the argument stack.
            processor.Mem.ArgumentStack.Push(caller);
            var variable = new Variable();
            Neuron yes = new Neuron { ID = 60 }, no = new Neuron { ID = 61 };

            // Solving the variable gives the value just stored in it.
            new SelectInstruction().GetValues(processor, new List<Neuron> { variable, variable, yes, no, yes });
            // Of the values yes, no, yes only the two yes neurons pass, in their original order.
            Assert.Equal(new[] { yes, yes }, caller);
            // An expression that gives nothing rejects every value.
            new SelectInstruction().GetValues(processor, new List<Neuron> { variable, new Variable(), yes });
            // The second call added nothing.
            Assert.Equal(2, caller.Count);
            // The caller's list is still the only entry, so Select leaves the stack as it found
            // it.
            Assert.Same(caller, Assert.Single(processor.Mem.ArgumentStack));
            Assert.Empty(log.Items);
        }

        [Fact]
        public void SelectLogsOneErrorForBadArguments()
        {
            var log = new RecordingLog();
            Log.Service = log;
            var processor = new Processor();
            var caller = new List<Neuron>();
            processor.Mem.ArgumentStack.Push(caller);
            var variable = new Variable();
            var value = new Neuron { ID = 60 };

            new SelectInstruction().GetValues(processor, new List<Neuron> { value, variable, value });
            new SelectInstruction().GetValues(processor, new List<Neuron> { variable, value, value });
            new SelectInstruction().GetValues(processor, new List<Neuron> { variable });
            // Each bad call logs exactly one Error with its own text and adds nothing to the
            // caller's list.
            Assert.Equal(new[] { "Invalid first argument, Variable expected.", "Invalid second argument, ResultExpression expected.", "Invalid nr of arguments specified" },
                log.Items.ConvertAll(i => i.Text));
            Assert.All(log.Items, i => Assert.Equal(LogLevel.Error, i.Level));
            Assert.Empty(caller);
        }

        [Fact]
        public void NeuronListFactoryPoolsAndTrimsLists()
        {
            List<Neuron> plain = NeuronListFactory.Create();
            // With no current processor, Create makes a fresh list every call.
            Assert.NotSame(plain, NeuronListFactory.Create());

            var processor = new Processor();
            NeuronListFactory factory = processor.Mem.NListFactory;
            var big = new List<Neuron>(500) { new Neuron() };
            // Release trims a list's capacity, here from 500 down to 20.
            factory.Release(big);
            Assert.Equal(20, big.Capacity);
            Processor.CurrentProcessor = processor;
            try
            {
                // With the processor current, Create draws from that processor's pool and returns
                // the released list, emptied.
                Assert.Same(big, NeuronListFactory.Create());
                Assert.Empty(big);
            }
            finally
            {
                // CurrentProcessor is static; clearing it keeps later tests from drawing on this
                // pool.
                Processor.CurrentProcessor = null;
            }

            // 249 lists in the pool are not yet the maximum; 260 are.
            for (int i = 0; i < 249; i++) factory.Release(new List<Neuron>());
            Assert.False(factory.IsMaxBufferSize);
            for (int i = 0; i < 11; i++) factory.Release(new List<Neuron>());
            Assert.True(factory.IsMaxBufferSize);
            // Compacting and then taking one buffer brings the pool back below its maximum.
            factory.Compact();
            factory.GetBuffer();
            Assert.False(factory.IsMaxBufferSize);
        }

        [Fact]
        public void OtherPoolsHandReleasedObjectsBackEmpty()
        {
            var links = new LinkListFactory();
            var linkList = new List<Link> { new Link() };
            links.Release(linkList);
            Assert.Same(linkList, links.GetBuffer());
            Assert.Empty(linkList);

            var locks = new LockRequestDictsFactory();
            var dict = new Dictionary<ulong, LockRequestInfo> { { 1, new LockRequestInfo() } };
            locks.Release(dict);
            Assert.Same(dict, locks.GetBuffer());
            Assert.Empty(dict);

            var frames = new CallFrameFactory();
            var ifFrame = new IfFrame();
            frames.ReleaseIfFrame(ifFrame);
            // The released IfFrame is not handed out as a plain CallFrame; each frame kind comes
            // from its own pool.
            Assert.IsType<CallFrame>(frames.GetCallFrame());
            Assert.Same(ifFrame, frames.GetIfFrame());
            var caseFrame = new CaseFrame();
            frames.ReleaseCaseFrame(caseFrame);
            Assert.IsType<LoopedCallFrame>(frames.GetLoopFrame());
            Assert.Same(caseFrame, frames.GetCaseFrame());
            var untilFrame = new UntilCallFrame();
            // The general Release sends an UntilCallFrame to the until pool, not the for-each one.
            frames.Release(untilFrame);
            Assert.IsType<ForEachCallFrame>(frames.GetForEachFrame());
            Assert.Same(untilFrame, frames.GetUntilFrame());
        }
    }
}

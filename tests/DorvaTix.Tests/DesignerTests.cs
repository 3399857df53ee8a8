/*
 * Checks two designer pieces: the enumerator over an output pattern's ResponseFor list, and the
 * text pattern editor's ListRequiresVertualization flag. The flag turns on once the pattern list
 * holds more than 100 items, and both normal and Direct edits keep it up to date.
 */
using System.Collections.Generic;
using System.Linq;
using DorvaTix.HAB;
using DorvaTix.HAB.Designer;
using Xunit;

namespace DorvaTix.Tests
{
    public class DesignerTests
    {
        /// <summary>Reaches the Direct edits.</summary>
        public class DirectTextPatterns : TextPatternCollection
        {
            public DirectTextPatterns(INeuronWrapper owner, NeuronCluster cluster) : base(owner, cluster) { }
            public void InsertDirect(InputPattern item) { InsertItemDirect(Count, item); }
            public void RemoveDirect(int index) { RemoveItemDirect(index); }
            public void ClearDirect() { ClearItemsDirect(); }
        }

        [Fact]
        public void ResponsesForEnumeratesInOrderAndAgainAfterReset()
        {
            var output = new OutputPattern();
            var responses = new ResponsesForEnumerator(output);
            // HasChildren is false both while ResponseFor is null and while it is an empty list.
            Assert.False(responses.HasChildren);
            Assert.Empty(responses.Cast<object>());
            output.ResponseFor = new List<Neuron>();
            Assert.False(responses.HasChildren);
            Neuron a = new Neuron(), b = new Neuron();
            output.ResponseFor.Add(a);
            output.ResponseFor.Add(b);
            Assert.True(responses.HasChildren);

            Assert.Equal(new object[] { a, b }, responses.Cast<object>());
            // Enumerating again without Reset gives the same items, and so does enumerating after
            // Reset.
            Assert.Equal(new object[] { a, b }, responses.Cast<object>());
            responses.Reset();
            Assert.Equal(new object[] { a, b }, responses.Cast<object>());
        }

        [Fact]
        public void TextPatternsAreVirtualizedPastOneHundred()
        {
            var cluster = new NeuronCluster();
            for (int i = 0; i < 100; i++)
                cluster.Children.Add(new TextNeuron { Text = "pattern " + i });
            var editor = new TextPatternEditor(cluster);
            int changes = 0;
            editor.PropertyChanged += (s, e) => { Assert.Equal("ListRequiresVertualization", e.PropertyName); changes++; };
            // The editor wraps each cluster child, in order, as one item.
            Assert.Equal(cluster.Children, editor.Items.Select(p => p.Item));
            // Exactly 100 patterns does not need virtualization.
            Assert.False(editor.ListRequiresVertualization);

            // The 101st item turns the flag on; removing one turns it off again.
            editor.Items.Add(new InputPattern(new TextNeuron()));
            Assert.True(editor.ListRequiresVertualization);
            editor.Items.RemoveAt(0);
            Assert.False(editor.ListRequiresVertualization);
            editor.Items.Add(new InputPattern(new TextNeuron()));
            editor.Items.Clear();
            Assert.False(editor.ListRequiresVertualization);
            // Four changes: on at each Add, off at the RemoveAt and at the Clear, and no other
            // property was raised.
            Assert.Equal(4, changes);

            cluster.Children.Add(new TextNeuron());
            var direct = new DirectTextPatterns(editor, cluster);
            // The flag is set on the owning editor as soon as the collection is built over the
            // cluster, with no edit made.
            Assert.True(editor.ListRequiresVertualization);
            // Direct edits still update the flag on the owner.
            direct.RemoveDirect(0);
            Assert.False(editor.ListRequiresVertualization);
            direct.InsertDirect(new InputPattern(new TextNeuron()));
            Assert.True(editor.ListRequiresVertualization);
            direct.ClearDirect();
            Assert.False(editor.ListRequiresVertualization);
        }
    }
}

/*
 * Exercises the change notices of the data model: owned objects pass PropertyChanging and
 * CollectionChanging up their chain of owners, and collections set and clear the Owner of their
 * items. It also covers a stream that reports writes and length changes before making them, and an
 * object that keeps XML it has no mapping for. Small subclasses expose protected members so the
 * tests can call them directly. Each test builds its own objects, so no state is shared between
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Serialization;
using DorvaTix.Data;
using DorvaTix.UndoSystem.Interfaces;
using Xunit;

namespace DorvaTix.Tests
{
    public class DataTests
    {
        /// <summary>Reaches the protected members that a model object uses.</summary>
        public class Item : OwnedObject
        {
            /// <summary>
            /// Raises PropertyChanging for the given name; the tests check only the name, the
            /// original source and the order in which handlers run.
            /// </summary>
            public void Change(string name) { OnPropertyChanging(name, 1, 2); }
            public void Adopt(IOwnedObject child) { RegisterChild(child); }
            public void Drop(IOwnedObject child) { UnRegisterChild(child); }
        }

        /// <summary>Reaches the Direct edits.</summary>
        public class DirectCollection : ObservedCollection<Item>
        {
            public DirectCollection(object owner) : base(owner) { }
            /// <summary>
            /// Always inserts at Count, so InsertDirect adds to the end.
            /// </summary>
            public void InsertDirect(Item item) { InsertItemDirect(Count, item); }
            public void SetDirect(int index, Item item) { SetItemDirect(index, item); }
            public void MoveDirect(int from, int to) { MoveItemDirect(from, to); }
            public void RemoveDirect(int index) { RemoveItemDirect(index); }
            public void ClearDirect() { ClearItemsDirect(); }
        }

        [Fact]
        public void PropertyChangingReachesTheObjectAndEachOwner()
        {
            var top = new ObservableObject();
            var parent = new Item();
            var child = new Item();
            parent.Owner = top;
            child.Owner = parent;
            var seen = new List<object>();
            foreach (var o in new[] { top, parent, child })
                o.PropertyChanging += (s, e) => { Assert.Same(child, e.OrignalSource); Assert.Equal("Name", e.PropertyName); seen.Add(s); };

            child.Change("Name");
            // The event starts at the object that changed and then climbs one owner at a time:
            // child, parent, top.
            Assert.Equal(new object[] { child, parent, top }, seen);
        }

        [Fact]
        public void OwnerRules()
        {
            object first = new object(), second = new object();
            var owned = new Item { Owner = first };
            // Reassigning the same owner is accepted, but a different one throws until Owner is
            // first cleared to null.
            owned.Owner = first;
            Assert.Throws<ArgumentException>(() => owned.Owner = second);
            owned.Owner = null;
            owned.Owner = second;
            Assert.Same(second, owned.Owner);

            var typed = new OwnedObject<object> { Owner = first };
            // The generic OwnedObject<object> is stricter: even setting the same owner again
            // throws.
            Assert.Throws<ArgumentException>(() => typed.Owner = first);

            var parent = new Item();
            var child = new Item();
            parent.Adopt(child);
            Assert.Same(parent, child.Owner);
            // Unregistering a child from an object that is not its owner throws.
            Assert.Throws<ArgumentException>(() => new Item().Drop(child));
            parent.Drop(child);
            Assert.Null(child.Owner);
        }

        [Fact]
        public void CollectionChangingComesBeforeEachEditAndReachesTheOwners()
        {
            var top = new ObservableObject();
            var owner = new Item { Owner = top };
            var list = new ObservedCollection<Item>(owner);
            var seen = new List<CollectionChangingEventArgs>();
            int countBefore = 0;
            // Reading Count inside the handler shows whether the edit has happened yet, so an
            // unchanged count means the event came first.
            list.CollectionChanging += (s, e) => { seen.Add(e); countBefore = list.Count; };
            var upChain = new List<CollectionChangingEventArgs>();
            top.CollectionChanging += (s, e) => upChain.Add(e);
            Item a = new Item(), b = new Item(), c = new Item();

            list.Add(a);
            // A count of 0 proves the first Add raised CollectionChanging before the item went in.
            Assert.Equal(0, countBefore);
            list.Add(b);
            Assert.Same(owner, a.Owner);
            // After two adds the list is [a, b]; moving 0 to 1 gives [b, a], so the event names a
            // with OldIndex 0 and Index 1.
            list.Move(0, 1);
            // Replaces b at index 0, so b loses its owner and the event carries b as Item and c as
            // NewItem.
            list[0] = c;
            Assert.Null(b.Owner);
            list.RemoveAt(1);
            // RemoveAt(1) takes a out of [c, a]; the handler saw 2 items, so it ran before the
            // removal.
            Assert.Equal(2, countBefore);
            Assert.Null(a.Owner);
            list.Clear();
            // Clear on [c] sees one item and lists all removed items in Items, with a null Item.
            Assert.Equal(1, countBefore);
            Assert.Null(c.Owner);

            // The top object got the same argument objects, in the same order, as the list's own
            // handler.
            Assert.Equal(seen, upChain);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Move,
                NotifyCollectionChangedAction.Replace, NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Reset }, seen.ConvertAll(e => e.Action));
            Assert.Equal(new[] { a, b, a, b, a, null }, seen.ConvertAll(e => e.Item));
            Assert.Equal(new[] { 0, 1, 1, 0, 1, 0 }, seen.ConvertAll(e => e.Index));
            Assert.Equal(0, seen[2].OldIndex);
            Assert.Same(c, seen[3].NewItem);
            Assert.Equal(new[] { c }, seen[5].Items);
            // OrignalSource stays the list however far up the event travels.
            Assert.All(seen, e => Assert.Same(list, e.OrignalSource));
        }

        [Fact]
        public void ItemOwnersFollowTheCollectionAndDirectEditsRaiseNothing()
        {
            var top = new Item();
            var owner = new Item { Owner = top };
            // The collection starts with no owner, so items inserted now get none either.
            var list = new DirectCollection(null);
            int changing = 0;
            list.CollectionChanging += (s, e) => changing++;
            Item a = new Item(), b = new Item();

            list.InsertDirect(a);
            Assert.Null(a.Owner);
            // Setting the collection's Owner afterwards hands it to the items already inside.
            list.Owner = owner;
            Assert.Same(owner, a.Owner);
            list.InsertDirect(b);
            // [a, b] becomes [b, a], so SetDirect at 1 replaces a and RemoveDirect at 0 takes b.
            list.MoveDirect(0, 1);
            list.SetDirect(1, new Item());
            Assert.Null(a.Owner);
            list.RemoveDirect(0);
            Assert.Null(b.Owner);
            list.ClearDirect();
            Assert.Empty(list);
            // None of the Direct edits raised CollectionChanging.
            Assert.Equal(0, changing);

            // The search starts above the list and returns the nearest Item, owner rather than
            // top; the list itself is not matched as a DirectCollection.
            Assert.Same(owner, list.FindFirstOwner<Item>());
            Assert.Null(list.FindFirstOwner<DirectCollection>());
        }

        [Fact]
        public void CascadedChangesGoUpTheOwnersAndOneClearGivesOneReset()
        {
            var outer = new CascadedObservedCollection<object>();
            var inner = new CascadedObservedCollection<object>(outer);
            var cascaded = new List<CascadedCollectionChangedEventArgs>();
            outer.CascadedCollectionChanged += (s, e) => cascaded.Add(e);
            int resets = 0;
            // Counts only the Reset actions raised by the inner collection.
            inner.CollectionChanging += (s, e) => resets += e.Action == NotifyCollectionChangedAction.Reset ? 1 : 0;

            inner.Add(1);
            inner.Add(2);
            // Clearing two items raises one Reset, not one Remove per item.
            inner.Clear();
            Assert.Equal(1, resets);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset },
                cascaded.ConvertAll(e => e.Args.Action));
            // Each cascaded argument keeps inner as its original source, though it is raised on
            // outer.
            Assert.All(cascaded, e => Assert.Same(inner, e.OriginalSource));
        }

        [Fact]
        public void StreamReportsBeforeItChangesAndAThrowingHandlerStopsIt()
        {
            var inner = new MemoryStream();
            var stream = new ObservableStream(inner);
            var seen = new List<string>();
            // Records the argument type, IsAppend and the inner stream's length at the moment of
            // the event, which is still the length before the change.
            stream.StreamChanging += (s, e) => seen.Add(e.GetType().Name + " " + e.IsAppend + " " + inner.Length);

            // Writing 3 bytes to an empty stream is an append seen at length 0; writing 1 byte at
            // 0 over 3 bytes is not.
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            stream.Position = 0;
            stream.Write(new byte[] { 4 }, 0, 1);
            // Growing from 3 to 5 counts as an append; shrinking from 5 to 2 does not.
            stream.SetLength(5);
            stream.SetLength(2);
            Assert.Equal(new[] { "StreamWriteEventArgs True 0", "StreamWriteEventArgs False 3", "StreamLengthChangingEventArgs True 3",
                "StreamLengthChangingEventArgs False 5" }, seen);

            // A handler that throws cancels the change: both the write and the truncation fail and
            // the bytes stay [4, 2].
            stream.StreamChanging += (s, e) => { throw new IOException("refused"); };
            Assert.Throws<IOException>(() => stream.Write(new byte[] { 9 }, 0, 1));
            Assert.Throws<IOException>(() => stream.SetLength(0));
            Assert.Equal(new byte[] { 4, 2 }, inner.ToArray());
        }

        [Fact]
        public void UnmappedXmlSurvivesALoadAndSave()
        {
            var serializer = new XmlSerializer(typeof(AynDataObject));
            var loaded = (AynDataObject)serializer.Deserialize(new StringReader("<AynDataObject><Later a=\"1\">text</Later></AynDataObject>"));
            // The unmapped Later element is kept on load rather than dropped.
            Assert.True(loaded.HasUnknownData);

            var saved = new StringWriter();
            serializer.Serialize(saved, loaded);
            // Saving writes the element back with its attribute and text.
            Assert.Contains("<Later a=\"1\">text</Later>", saved.ToString());
        }
    }
}

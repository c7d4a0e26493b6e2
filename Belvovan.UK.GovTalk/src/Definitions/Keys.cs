/*
 * A list of keys, one Key element per entry; the collection starts empty, not null.
 */
using System;
using Belvovan.UK.GovTalk;
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class Keys : Structure
    {
        [Node(Type = NodeType.Element, Name = "Key")]
        public Collection<Key> KeyCollection = new Collection<Key>();
    }
}

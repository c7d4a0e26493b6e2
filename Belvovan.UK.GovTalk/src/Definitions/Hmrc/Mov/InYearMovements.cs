/*
 * Groups an employer name with collections of P45 part 1, P45 part 3, P46, pension notification
 * and P46 expat records.
 */
using System.Collections.ObjectModel;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    public class InYearMovements : Structure
    {
        /// <summary>
        /// The only scalar field here, and the only required one.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "EmployerName", IsRequired = true)]
        public string EmployerName;
        /// <summary>
        /// Every collection starts empty, so an unused record type has no entries rather than a
        /// null list.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "P45Part1")]
        public Collection<P45Part1> P45Part1Collection = new Collection<P45Part1>();
        [Node(Type = NodeType.Element, Name = "P45Part3")]
        public Collection<P45Part3> P45Part3Collection = new Collection<P45Part3>();
        [Node(Type = NodeType.Element, Name = "P46")]
        public Collection<P46> P46Collection = new Collection<P46>();
        [Node(Type = NodeType.Element, Name = "PensionNotification")]
        public Collection<PensionNotification> PensionNotificationCollection = new Collection<PensionNotification>();
        [Node(Type = NodeType.Element, Name = "P46Expat")]
        public Collection<P46Expat> P46ExpatCollection = new Collection<P46Expat>();
    }
}

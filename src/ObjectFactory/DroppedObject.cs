/*
 * Records a dropped table item: its i and j grid indices, value, exercise index and name.
 */
namespace ObjectFactory
{
    public struct DroppedObject
    {
        public int iTableItem;
        public int jTableItem;
        public string value;
        public int iExersice;
        public string name;
    }
}

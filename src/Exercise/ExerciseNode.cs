/*
 * Holds one exercise node: a string value, a type from ObjectName.Constant.ExerciseNodeType, and
 * four independent flags, each exposed through a plain get/set property with no checks.
 */
namespace Exercise
{
    /// <summary>
    /// Being a struct, every assignment or pass copies it, so a setter changes only the copy it is
    /// called on.
    /// </summary>
    public struct ExerciseNode
    {
        private string _value;
        private ObjectName.Constant.ExerciseNodeType _type;
        private bool _isknown;
        private bool _isPresent;
        private bool _isShow;
        private bool _isDropped;

        /// <summary>
        /// Flags that are left out default to known, present and shown, and to not dropped; the
        /// value may be null, since nothing checks it.
        /// </summary>
        public ExerciseNode(string value, ObjectName.Constant.ExerciseNodeType type,
            bool isknown=true,bool isPresent=true,bool isShow=true,bool isDropped=false)
        {
            _value = value;
            _type = type;
            _isknown = isknown;
            _isPresent = isPresent;
            _isShow = isShow;
            _isDropped = isDropped;
        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }

        public ObjectName.Constant.ExerciseNodeType Type
        {
            get => _type;
            set => _type = value;
        }

        public bool Isknown
        {
            get => _isknown;
            set => _isknown = value;
        }

        public bool IsPresent
        {
            get => _isPresent;
            set => _isPresent = value;
        }

        public bool IsShow
        {
            get => _isShow;
            set => _isShow = value;
        }

        public bool IsDropped
        {
            get => _isDropped;
            set => _isDropped = value;
        }
    }
}

/*
 * Holds shared drag-and-drop and table state in one lazily created object reached through
 * GetInstance. Callers read and write its flags, counters, the current item's start position and
 * the list of dropped objects through plain properties, so whatever one caller sets is what the
 * next caller sees. Only DragAndDropEnabled takes a lock on access; the others are plain field
 * reads and writes. DroppedItems stays null until a caller assigns a list.
 */
using System.Collections.Generic;

using UnityEngine;

using ObjectFactory;

namespace Items {
    public class Globals {

        /// <summary>
        /// The constructor is public, so new Globals() gives a separate object whose state is not
        /// shared with the one GetInstance returns.
        /// </summary>
        public Globals()
            {
            }
        
        private static Globals _instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so the state below lasts as long as the static field holds it.
        /// </summary>
        public static Globals GetInstance()
            {
                if (_instance == null)
                {
                    _instance = new Globals();
                }
                return _instance;
            }

        private bool _objectDropped;
        private int _sleepCounter;
        private Vector3 _currentItemStartPoint;
        /// <summary>
        /// Drag and drop and mouse drag start enabled; every other flag starts false, the counters
        /// at zero and the start point at the zero vector.
        /// </summary>
        private bool _isDragAndDropEnabled = true;
        private int _unknownExerciseCounter;
        private List<DroppedObject> _droppedItems;
        private bool _isTableAnimated;
        private bool _isMouseDrag = true;
        private bool _isDragAndDropSuspended;

        public bool DragAndDropSuspended
            {
                get
                    {
                        return _isDragAndDropSuspended;
                    }
                set
                    {
                        _isDragAndDropSuspended = value;
                    }
            }

        public bool ObjectDropped 
        {
            get
            {
                return _objectDropped;
            }
            set
            {
                _objectDropped = value;
            }
        }

        public int SleepCounter 
        {
            get
            {
                return _sleepCounter;
            }
            set
            {
                _sleepCounter = value;
            }
        }

        public Vector3 CurrentItemStartPoint
            {
                get
                    {
                        return _currentItemStartPoint;
                    }
                set
                    {
                        _currentItemStartPoint = value;
                    }
            }

        public int UnknownExerciseCounter
            {
                get
                    {
                        return _unknownExerciseCounter;
                    }
                set
                    {
                        _unknownExerciseCounter = value;
                    }
            }

        /// <summary>
        /// Returns the stored list itself, so a caller adding or removing items changes the shared
        /// list in place.
        /// </summary>
        public List<DroppedObject> DroppedItems
            {
                get
                    {
                        return _droppedItems;
                    }
                set
                    {
                        _droppedItems = value;
                    }
            }

        public bool DragAndDropEnabled
            {
                get
                    {
                        // Locks on this instance, so a read waits while another thread holds that
                        // lock, including inside the setter.
                        lock (this)
                            {
                                return _isDragAndDropEnabled;
                            }
                    }
                set
                    {
                        lock (this)
                            {
                                _isDragAndDropEnabled = value;
                            }
                    }
            }

        public bool TableAnimated
            {
                get
                    {
                        return _isTableAnimated;
                    }
                set
                    {
                        _isTableAnimated = value;
                    }
            }

        public bool MouseDrag
            {
                get
                    {
                        return _isMouseDrag;
                    }
                set
                    {
                        _isMouseDrag = value;
                    }
            }
    }
}

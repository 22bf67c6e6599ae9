/*
 * A per-piece record that TableView builds for each grid cell: the GameObject, drag and drop
 * flags, animation kinds, and the ExerciseNode it shows. It is a struct, so list entries are
 * copies.
 */
using ObjectName;
using Exercise;

namespace ObjectFactory
{
    public struct SimpleObject
    {
        public UnityEngine.GameObject item;
        public bool dropable;
        public bool dragable;
        public bool underDropableObject;
        public Constant.ItemAnimationType birthAnimationType;
        public Constant.ItemAnimationType rightAnswerAnimationType;
        public Constant.ItemAnimationType wrongAnswerAnimationType;
        public Constant.ItemAnimationType aliveAnimationType;

        public ExerciseNode itemNode;
    }
}

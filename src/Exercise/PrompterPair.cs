/*
 * Mutable value type pairing a source index with a destination index, both zero by default through
 * the optional constructor arguments.
 */
namespace Exercise
{
	public struct PrompterPair
	{
		private int _sourceIndex;
		private int _destinationIndex;

		public PrompterPair (int sourceIndex = 0, int destinationIndex = 0)
		{
			_sourceIndex = sourceIndex;
			_destinationIndex = destinationIndex;
		}

		public int SourceIndex {
			get {return _sourceIndex;}
			set {_sourceIndex = value;}
		}

		public int DestinationIndex {
			get {return _destinationIndex;}
			set {_destinationIndex = value;}
		}
	}
}

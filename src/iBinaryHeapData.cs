/// <summary>
/// An entry of BinaryHeap, ordered by CompareValue, smallest first.
/// </summary>
public interface iBinaryHeapData
{
    float CompareValue { get; }
}

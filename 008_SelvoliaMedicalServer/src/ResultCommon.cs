namespace Selvolia.Medical.Server
{
    public abstract class ResultCommon
    {
        public eSplitStatus? SplitStatus { get; set; }

        public virtual bool HasUpdate
        {
            get
            {
                // No split info or NotSplited means the result is unpaged, so no further page is
                // expected.
                if (this.SplitStatus == null || this.SplitStatus == eSplitStatus.NotSplited) return false;

                // A full page suggests more items may follow; a short page means the last page was
                // reached.
                return GetItemsCount() == SplitStatus.Value.GetPageSize();
            }
        }

        public abstract int GetItemsCount();
    }
}

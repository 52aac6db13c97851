/// <summary>
/// Exposes fixed revision numbers, where ActualRevision is BaseRevision plus RevisionDifference.
/// </summary>
class TfsRevisionInfo
{
        public static int BaseRevision
        {
            get { return 74186; }
        }
        public static int RevisionDifference
        {
            get { return 1092; }
        }
        public static int ActualRevision
        {
            get { return BaseRevision + RevisionDifference; }
        }
}

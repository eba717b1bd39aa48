namespace Models.Entities
{
    /// <summary>
    /// Inherits the Stock fields and adds the proof number and row id.
    /// </summary>
    public class ProofReading : Stock
    {

        /// <summary>
        /// 校正單號
        /// </summary>

        public int ProofId { get; set; }
        /// <summary>
        /// ProofId+第幾筆
        /// </summary>
        public int Id { get; set; }
    }
}

namespace talveRia
{
    /// <summary>
    /// Represents the structure of a DXF file. Any DXF file is 
    /// organized as a sequence of sections. In simple words, sections 
    /// are like chapters each containing related information.
    /// </summary>
    public enum Section
    {
        Header,
        Tables,
        Blocks,
        Entities,
        Objects,
        /// <summary>
        /// Underlying values follow declaration order; inserting before EndOfFile shifts its value.
        /// </summary>
        Unknown,
        EndOfFile
    }
}

using System.ComponentModel.DataAnnotations.Schema;

namespace LordaDexSpecialXControllerLibrary
{
    /// <summary>
    /// Entity mapped onto the existing Log table; the column attributes pin each property to its
    /// stored column name.
    /// </summary>
    [Table("Log")]
    /// <summary>
    /// Table: Log
    /// </summary>
    public class SpecialXLogItem
    {
        /// <summary>
        /// Stored as a number of epoch units rather than a DateTime, so readers must convert it
        /// themselves.
        /// </summary>
        [Column("Time")]
        /// <summary>
        /// Time formated as epoch
        /// </summary>
        public long Time { get; set; }
        [Column("Level")]
        /// <summary>
        /// Level
        /// </summary>
        public string Level { get; set; }
        [Column("Message")]
        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; set; }
    }
}

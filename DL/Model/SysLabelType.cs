/*
 * Holds a label type record with an integer id and a name, plus two enums giving numeric codes for
 * label kinds.
 */
namespace Galvitix.LabelManagement.DL.Model
{
    public class SysLabelType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public enum LabelType
    {
        None = 0,
        普通标签= 1,
        序号标签 = 2
    }
    /// <summary>
    /// Values 1 and 2 match those in LabelType, so casting an integer gives matching members in
    /// both enums for these kinds.
    /// </summary>
    public enum SysLabelTypeEnum
    {
        /// <summary>
        /// 普通标签
        /// </summary>
        GeneralLabel=1,
        /// <summary>
        /// 序列标签
        /// </summary>
        SequenceLabel=2,
        SequenceExtendedLabel = 5,

    }
}

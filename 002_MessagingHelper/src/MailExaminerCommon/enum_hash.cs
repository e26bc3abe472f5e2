namespace TORTEZA.MailExaminerCommon
{
    /// <summary>Hash algorithms HashCodeCalculator can compute.</summary>
    public enum enum_hash
    {
        MD5,
        SHA1,
        SHA256
    }
}

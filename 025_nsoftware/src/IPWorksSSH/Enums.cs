/*
 * Integer-backed enumerations for certificate store kinds, firewall kinds, SFTP file kinds and SSH
 * authentication modes. The five authentication-mode enums carry the same four members with the
 * same numbers, so converting one to another through int keeps the member name.
 */
namespace nsoftware.IPWorksSSH {
    public enum CertStoreTypes : int
    {
        cstUser = 0,
        cstMachine = 1,
        cstPFXFile = 2,
        cstPFXBlob = 3,
        cstJKSFile = 4,
        cstJKSBlob = 5,
        cstPEMKeyFile = 6,
        cstPEMKeyBlob = 7,
        cstPublicKeyFile = 8,
        cstPublicKeyBlob = 9,
        cstSSHPublicKey = 10,
    }

    public enum FirewallTypes : int
    {
        fwNone = 0,
        fwTunnel = 1,
        fwSOCKS4 = 2,
        fwSOCKS5 = 3,
    }

    public enum SFTPFileTypes : int
    {
        /// <summary>
        /// Numbering starts at 1, so default(SFTPFileTypes), which is 0, matches no named member.
        /// </summary>
        sftRegular = 1,
        sftDirectory = 2,
        sftSymLink = 3,
        sftSpecial = 4,
        sftUnknown = 5,
        sftSocket = 6,
        sftCharDevice = 7,
        sftBlockDevice = 8,
        sftFIFO = 9,
    }

    public enum SexecSSHAuthModes : int
    {
        /// <summary>
        /// amNone is 0, so a default or zeroed field of any auth-mode enum reads as amNone.
        /// </summary>
        amNone = 0,
        amMultiFactor = 1,
        amPassword = 2,
        amPublicKey = 3,
    }

    public enum SftpSSHAuthModes : int
    {
        amNone = 0,
        amMultiFactor = 1,
        amPassword = 2,
        amPublicKey = 3,
    }

    public enum SshclientSSHAuthModes : int
    {
        amNone = 0,
        amMultiFactor = 1,
        amPassword = 2,
        amPublicKey = 3,
    }

    public enum SshellSSHAuthModes : int
    {
        amNone = 0,
        amMultiFactor = 1,
        amPassword = 2,
        amPublicKey = 3,
    }

    public enum SshtunnelSSHAuthModes : int
    {
        amNone = 0,
        amMultiFactor = 1,
        amPassword = 2,
        amPublicKey = 3,
    }
}

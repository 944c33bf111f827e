/*
 * Carries counts of uploading users, uploaded projects and uploaded project versions, plus an
 * uploaded size held as a long.
 */
namespace DravoVex.Public.Tokens {
    public class CloudUsageResponseToken {
        public int UsersUploading { get; set; }
        public int ProjectsUploaded { get; set; }
        public int ProjectVersionsUploaded { get; set; }
        public long NpzMegaSizeUploaded { get; set; }
    }
}

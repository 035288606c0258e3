namespace DreamboxPlayer.Schema {
    
    public partial class e2audiotracklist {
        
        // The constructor's hook: nothing is set up beyond what the field initializers do.
        private static void InitializeInstance(object instance) {
        }
    }
}

// The result of a post of the survey's SQL to the studio server (see ZalvedorSqlPostEventHandler).
public class ZalvedorSqlPostEventArgs : System.EventArgs {
}

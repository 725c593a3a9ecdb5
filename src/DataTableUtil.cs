/// <summary>
/// Handler type taking a sender and ZalvedorSqlPostEventArgs, returning nothing.
/// </summary>
public delegate void ZalvedorSqlPostEventHandler(object sender, ZalvedorSqlPostEventArgs e);

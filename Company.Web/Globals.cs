// The pages name SystemPage and comm with and without their namespaces; these join the names.
public class SystemPage : Company.COMM.SystemPage { }

public class comm : Company.Templates.comm { }

namespace Company.Templates { public class pagestatic { public void AllAdd() {} public void SingleAdd(int t) {} } }

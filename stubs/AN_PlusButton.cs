// Stand-in for a class of an Android plug-in, which can't be had here. Main only holds a field of it.
public class AN_PlusButton { }

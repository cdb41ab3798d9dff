namespace SystemFramework.RefModule.Drawings
{
	/// <summary>
	/// 图纸引用模块的命名空间：OrderMRA.cs 引用它（using），但不用其中任何类型。命名空间要有一个
	/// 类型才存在于程序集中（内部类型即可），这个类只为此而设。
	/// </summary>
	internal class NamespaceHolder
	{
	}
}

// Named by "using IParse;" in Main.cs; nothing in it is used.
namespace IParse
{
}

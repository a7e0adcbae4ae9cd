// Named by "using epinamou;" in the hybridization popups; nothing in it is used.
namespace epinamou
{
}

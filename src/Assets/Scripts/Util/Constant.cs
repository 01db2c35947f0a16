namespace Constant
{
}

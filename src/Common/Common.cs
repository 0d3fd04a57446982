namespace EvreTix.Common
{
}

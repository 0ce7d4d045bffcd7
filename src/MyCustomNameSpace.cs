// keypromt imports this namespace but calls nothing of it.
namespace MyCustomNameSpace
{
}

namespace SyrotiaUI
{
}

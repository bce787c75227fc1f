// Stand-in for the EasyTransition asset: the scripts import its namespace and call nothing of it.
namespace EasyTransition { }

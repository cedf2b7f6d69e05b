// Stand-in for the program's missing core framework: filled by the core issue.
